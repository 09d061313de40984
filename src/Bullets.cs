using UnityEngine;
using Photon.Pun;

public class Bullets : MonoBehaviour {

    private float attackrate = 0.1f;
    private GameObject prefab;
    private GameObject prefab1;
    public float bulletspeed;  
    public float attackspeed;
    public Camera bulletsource;

    void Start() {
        prefab = Resources.Load("17mm") as GameObject;
        prefab1 = Resources.Load("42mm") as GameObject;
    }

    // Update is called once per frame
    void Update() {
        if(Input.GetMouseButton(0) && Time.time >= attackrate){
            attackrate = Time.time + 1f/attackspeed;
            Shoot();
        }
        if(Input.GetKey("f") && Time.time >= attackrate){
            attackrate = Time.time + 1f/attackspeed;
            ShootLarge();
        }
    }
    void Shoot(){
        GameObject theblt = Instantiate(prefab);
        theblt.transform.position = transform.position + bulletsource.transform.forward;
        theblt.GetComponent<Rigidbody>().velocity = bulletsource.transform.forward * bulletspeed;
        Destroy(theblt, 3.0f);
    }
    void ShootLarge(){
        GameObject bltty = Instantiate(prefab1);
        bltty.transform.position = transform.position + bulletsource.transform.forward;
        bltty.GetComponent<Rigidbody>().velocity = bulletsource.transform.forward * bulletspeed;
        Destroy(bltty, 4.0f);
    }
}
