/*
 * Unnetworked shooter. Holding left mouse fires small projectiles and holding F fires large ones,
 * both aimed along the bulletsource camera's forward and sharing one cooldown.
 */
using UnityEngine;
using Photon.Pun;

public class Bullets : MonoBehaviour {

    private float nextShotTime = 0.1f;
    private GameObject prefab17mm;
    private GameObject prefab42mm;
    public float bulletspeed;  
    public float attackspeed;
    public Camera bulletsource;

    void Start() {
        prefab17mm = Resources.Load("17mm") as GameObject;
        prefab42mm = Resources.Load("42mm") as GameObject;
    }

    // Update is called once per frame
    void Update() {
        // Both branches read nextShotTime, so when both inputs are held the mouse branch takes the
        // slot. With attackspeed 5, shots come every 0.2 s.
        if(Input.GetMouseButton(0) && Time.time >= nextShotTime){
            nextShotTime = Time.time + 1f/attackspeed;
            Shoot();
        }
        if(Input.GetKey("f") && Time.time >= nextShotTime){
            nextShotTime = Time.time + 1f/attackspeed;
            ShootLarge();
        }
    }
    /// <summary>
    /// Spawns one unit ahead of this object along the camera's forward. The projectile keeps
    /// bulletinfo's default AD and is destroyed after 3 s, or 4 s for the large one.
    /// </summary>
    void Shoot(){
        GameObject bullet = Instantiate(prefab17mm);
        bullet.transform.position = transform.position + bulletsource.transform.forward;
        bullet.GetComponent<Rigidbody>().velocity = bulletsource.transform.forward * bulletspeed;
        Destroy(bullet, 3.0f);
    }
    void ShootLarge(){
        GameObject bullet = Instantiate(prefab42mm);
        bullet.transform.position = transform.position + bulletsource.transform.forward;
        bullet.GetComponent<Rigidbody>().velocity = bulletsource.transform.forward * bulletspeed;
        Destroy(bullet, 4.0f);
    }
}
