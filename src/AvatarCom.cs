/*
 * Runs the locally owned avatar's combat and HUD. Each frame it reads input, enforces a fire
 * cooldown and sends Shoot or ShootLarge RPCs to all clients, so every client spawns the same
 * projectile locally. Health and ammo are kept here, seeded once from AvatarSetup in Start.
 * Projectile hits lower health only on the owning client. At zero health it calls
 * AvatarSetup.stopmove, and camerafollow later restores health and clears ded. A 5-second
 * countdown started by TimeMebihct and the proximity prompts set by closenough and closetoregen
 * all write to the runicTimer text mesh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class AvatarCom : MonoBehaviour {
    private PhotonView PV;
    private AvatarSetup avatarsetup;
    public Transform bulletorg;
    private GameObject prefab17mm;
    private GameObject prefab42mm;
    public float bulletspeed;  
    public float attackspeed;
    /// <summary>
    /// Earliest Time.time at which the next shot may fire. It starts at 1, so nothing fires during
    /// the first second, and the Space and mouse paths share it.
    /// </summary>
    private float nextShotTime = 1f;
    /// <summary>
    /// Absolute Time.time at which the countdown ends. TimeMebihct sets it to the current time plus
    /// 5.
    /// </summary>
    private float runicTimerEnd = 10;
    /// <summary>
    /// When set, projectiles get twice the normal AD: 20 instead of 10 for small shots and 200
    /// instead of 100 for large ones.
    /// </summary>
    public bool doubledamage;
    public Text HPB;
    public Slider healthbar;
    /// <summary>
    /// Only the owner changes this, through takeDamage or the V key. camerafollow's DeathTimer
    /// resets it to 200.
    /// </summary>
    public double currentHealth;
    public Image healthcolour;
    /// <summary>
    /// Set once health reaches zero. Shoot and ShootLarge check it before spawning anything.
    /// </summary>
    public bool ded;
    public TextMesh runicTimer;
    public bool near;
    public bool nearegen;
    public Text AmmoText;
    public Text Gametext;
    /// <summary>
    /// Ammo count. Each shot sent costs one, and stockAmmo and giveAmmo adjust it.
    /// </summary>
    public int SetupAmmo;
    public int Team;
    /// <summary>
    /// True while the countdown is running; Update then shows the remaining seconds instead of any
    /// prompt.
    /// </summary>
    public bool timing;
    
    

    /// <summary>
    /// Caches components and loads both projectile prefabs from Resources by name. Starting ammo
    /// and health are copied from AvatarSetup only here, so later changes in AvatarSetup do not
    /// reach this component.
    /// </summary>
    void Start(){ 
        PV = GetComponent<PhotonView>();
        avatarsetup = GetComponent<AvatarSetup>();
        prefab17mm = Resources.Load("17mm") as GameObject;
        prefab42mm = Resources.Load("42mm") as GameObject;
        ded = false;
        
        Team = gamesetup.GS.getteam();
        Debug.Log(Team);
        SetupAmmo = GetComponent<AvatarSetup>().Ammo;
       
        AmmoText.color = new Color(0,247, 255);
        currentHealth = GetComponent<AvatarSetup>().HP; 
        healthbar.maxValue = GetComponent<AvatarSetup>().maxHP;
        // The cursor starts locked; Escape unlocks it in Update and a left click locks it again.
        Cursor.lockState = CursorLockMode.Locked;
        // Remote copies hide and destroy their health UI, so only the owner sees bars. Update
        // returns early for those copies, so it never touches the destroyed UI.
        if (!PV.IsMine){
            healthbar.gameObject.SetActive(false);
            HPB.gameObject.SetActive(false);
            healthcolour.gameObject.SetActive(false);
            DestroyImmediate(healthbar);
            Destroy (HPB);
            Destroy(healthcolour);
        }
    }

    void Update(){
        // Everything below is owner-only input and HUD work.
        if(!PV.IsMine){
            return;
        }
        AmmoText.text = "" + SetupAmmo;
        HPB.text = currentHealth.ToString("f0");
        if(currentHealth >= 0) {
            // Space fires small projectiles only for role 2, the role that AvatarSetup gives drone
            // movement.
            if(Input.GetKey(KeyCode.Space) && Time.time >= nextShotTime){
                // The cooldown is stamped even when the role or ammo check below fails. With
                // attackspeed 4, the next shot is allowed 0.25 s later. If Space and the mouse are
                // both held in the same frame, the Space branch uses the slot and the mouse branch
                // waits.
                nextShotTime = Time.time + 1f/attackspeed;
                if(Playerinfo.PI.role == 2 && PV.IsMine && SetupAmmo > 0){
                    PV.RPC("Shoot", RpcTarget.All);
                    SetupAmmo--;
                }
            }
            // Left mouse: role 3 fires large projectiles, every other role except 4 fires small
            // ones, and role 4 never fires.
            if(Input.GetMouseButton(0) && Time.time >= nextShotTime){
                nextShotTime = Time.time + 1f/attackspeed;
                if(Playerinfo.PI.role == 3 && SetupAmmo > 0){
                    PV.RPC("ShootLarge", RpcTarget.All);
                    SetupAmmo--;
                }else if(Playerinfo.PI.role != 4 && SetupAmmo > 0){
                    PV.RPC("Shoot", RpcTarget.All);
                    SetupAmmo--;
                }
                    
            }
        }
        // On every frame V is held, this adds 150 ammo and removes 10 health.
        if(Input.GetKey(KeyCode.V)){
            SetupAmmo += 150;
            currentHealth -= 10;
        }
        healthbar.value = (int)currentHealth;
        // Clamps health at zero, marks ded, freezes movement through AvatarSetup.stopmove and
        // frees the cursor. This runs on each frame health stays at zero.
        if(currentHealth <= 0){
            currentHealth = 0;
            ded = true;
            avatarsetup.stopmove();
            Cursor.lockState = CursorLockMode.None;
        }
        if(timing){
            // Seconds remaining. For example, a countdown started at Time.time 12 ends at 17, so
            // at 14.5 it shows 2.5.
            var timeLeft = runicTimerEnd - Time.time;
            Debug.Log(timeLeft);
            // When the countdown expires, timing stops and the text blinks through Blinkdeath.
            if(timeLeft <= 0){
                timing = false;
                timeLeft = 0;
                runicTimer.text = "0:00";
                StartCoroutine("Blinkdeath");
            }
            runicTimer.fontSize = 25;
            runicTimer.color = Color.black;
            // Modulo 60 keeps only the seconds part. The countdown from TimeMebihct is 5 seconds,
            // so it never wraps.
            var seconds = timeLeft % 60;
            runicTimer.text = "\n" + seconds.ToString("f1");

        }
        else if(near && avatarsetup.getrole() == 4){
            runicTimer.fontSize = 25;
            runicTimer.color = Color.black;
            runicTimer.text = "\n Press U to go up the steps";
        }else if(nearegen && avatarsetup.getrole() == 1){
            runicTimer.fontSize = 25;
            runicTimer.color = Color.black;
            runicTimer.text = "\n Press O to stock some ammo";
        }
        if (Input.GetKeyDown(KeyCode.Escape)){
            Cursor.lockState = CursorLockMode.None;
        }

        if(Input.GetMouseButton(0)){
            Cursor.lockState = CursorLockMode.Locked;
        }
    }

    /// <summary>
    /// Projectiles are recognised by their instantiated clone names. Only hits at speed 4 or more
    /// count, and only the owner applies the projectile's AD.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(other.gameObject.name == "17mm(Clone)"){
            if(other.attachedRigidbody.velocity.magnitude >= 4 && PV.IsMine){
                Debug.Log("oooooof");
                takeDamage(other.GetComponent<bulletinfo>().AD);
            }
       }else if(other.gameObject.name == "42mm(Clone)"){
           if(other.attachedRigidbody.velocity.magnitude >= 4 && PV.IsMine){
                Debug.Log("Mega oof");
                takeDamage(other.GetComponent<bulletinfo>().AD);
            }
       }    
    }

    /// <summary>
    /// Starts a 5-second countdown that Update displays.
    /// </summary>
    public void TimeMebihct(){
        runicTimerEnd = Time.time + 5;
        timing = true;
        Debug.Log(timing);
    }

    /// <summary>
    /// Clears the prompt when the avatar leaves. Update only writes prompt text while near is true,
    /// so old text would otherwise stay.
    /// </summary>
    public void closenough(bool close){
        if(!close){
            runicTimer.text = " ";
        }
        near = close;
    }

    public void closetoregen(bool close){
        if(!close){
            runicTimer.text = " ";
        }
        nearegen = close;
    }

    /// <summary>
    /// Only the owner's copy changes health; calls on remote copies do nothing.
    /// </summary>
    public void takeDamage(int damage){
        if(PV.IsMine){
            currentHealth -= damage;
        }
        
    }

    public void stockAmmo(int bullets){
        if(PV.IsMine){
            SetupAmmo += bullets;
        }
        
    }

    /// <summary>
    /// Subtracts from ammo without a lower bound; it runs only on the owner's copy.
    /// </summary>
    public void giveAmmo(int bullets){
        if(PV.IsMine){
            SetupAmmo -= bullets;
        }
        
    }

    /// <summary>
    /// Switches the timer text's alpha between 0 and 1 every half second and ends hidden after
    /// about 3 seconds.
    /// </summary>
    IEnumerator Blinkdeath(){
        runicTimer.color = new Color(255, 255, 255, 0);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 1);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 0);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 1);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 0);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 1);
        yield return new WaitForSeconds(0.5f);
        runicTimer.color = new Color(255, 255, 255, 0);
        Debug.Log("?????");
        StopCoroutine("Blinkdeath");
    }

    /// <summary>
    /// Sent to every client. Each spawns its own plain, unsynchronised projectile one unit ahead of
    /// the avatar along bulletorg's forward and 0.35 up, which lasts 3 s. Damage is applied only on
    /// the client that owns the avatar that is hit.
    /// </summary>
    [PunRPC]
    void Shoot(){
        if(!ded){
            if(doubledamage){
                GameObject bullet = Instantiate(prefab17mm);
                bullet.transform.position = transform.position + bulletorg.TransformDirection(Vector3.forward)+ new Vector3(0, 0.35f, 0);
                bullet.GetComponent<Rigidbody>().velocity = bulletorg.TransformDirection(Vector3.forward) * bulletspeed;
                bullet.GetComponent<bulletinfo>().AD = 20;
                Destroy(bullet, 3);
            }else{
                GameObject bullet = Instantiate(prefab17mm);
                bullet.transform.position = transform.position + bulletorg.TransformDirection(Vector3.forward)+ new Vector3(0, 0.35f, 0);
                bullet.GetComponent<Rigidbody>().velocity = bulletorg.TransformDirection(Vector3.forward) *bulletspeed;
                bullet.GetComponent<bulletinfo>().AD = 10;
                Destroy(bullet, 3);
            }
        }
    }

    /// <summary>
    /// Like Shoot but uses the large prefab, with no vertical lift, a 2 s lifetime and AD 100 or
    /// 200.
    /// </summary>
    [PunRPC]
    void ShootLarge(){
        if(!ded){
            if(doubledamage){
                GameObject bullet = Instantiate(prefab42mm);
                bullet.transform.position = transform.position + bulletorg.TransformDirection(Vector3.forward);
                bullet.GetComponent<Rigidbody>().velocity = bulletorg.TransformDirection(Vector3.forward) * bulletspeed;
                bullet.GetComponent<bulletinfo>().AD = 200;
                Destroy(bullet, 2);
            }else{
                GameObject bullet = Instantiate(prefab42mm);
                bullet.transform.position = transform.position + bulletorg.TransformDirection(Vector3.forward);
                bullet.GetComponent<Rigidbody>().velocity = bulletorg.TransformDirection(Vector3.forward) * bulletspeed;
                bullet.GetComponent<bulletinfo>().AD = 100;
                Destroy(bullet, 2);
            }
        }
    }
}
