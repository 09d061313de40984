/*
 * Configures each networked avatar by role. The owner sends its chosen role as a buffered RPC, so
 * every client, including ones that join later, runs RPC_AddChar and builds the same model, stats
 * and movement mode. Remote copies lose their camera and audio listener so only the owner's view
 * renders. stopmove is the death hook AvatarCom calls: it disables every movement mode and starts
 * camerafollow's respawn timer.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class AvatarSetup : MonoBehaviour
{
    private PhotonView PV;
    public GameObject mychar;
    public int Charval;
    public double HP;
    public int maxHP;
    public int AD;
    public Camera cam;
    public AudioListener AL;
    private Playermovement groundMove;
    private betterrailscript railMove;
    private Dronemove droneMove;
    private camerafollow CS;
    public Slider heal;
    public Rigidbody rb;
    public GameObject EngineeringSphere;
    public int Ammo;
    /// <summary>
    /// Defaults of 100 HP and 0 ammo apply to any role RPC_AddChar does not override; role 4 keeps
    /// both.
    /// </summary>
    void Start(){
        PV = GetComponent<PhotonView>();
        groundMove = GetComponent<Playermovement>();
        railMove = GetComponent<betterrailscript>();
        droneMove = GetComponent<Dronemove>();
        CS = GetComponent<camerafollow>();
        rb = GetComponent<Rigidbody>();
        HP = 100;
        maxHP = 100;
        Ammo = 0;
        if(PV.IsMine){
            // AllBuffered keeps the RPC on the server so late joiners also build this avatar's
            // role.
            PV.RPC("RPC_AddChar", RpcTarget.AllBuffered, Playerinfo.PI.role);
        }else{
            Destroy(cam);
            Destroy(AL);
            Debug.Log("Camera and AL destory");
        }
        
    }

    public void stopmove(){
        groundMove.youdeadson(true);
        railMove.enabled = false;
        droneMove.enabled = false;
        CS.youdedson();
    }

    public int getrole(){
        return Charval;
    }

    /// <summary>
    /// Role 0 spawns unparented at the first rail point, switches to rail movement and gets 600 HP.
    /// Roles 1 to 4 spawn their model as a child of the avatar. Any other value spawns nothing but
    /// is still stored for getrole.
    /// </summary>
    [PunRPC]
    private void RPC_AddChar(int role){
        Charval = role;
        if(role == 0){
            Debug.Log("Rpc_addchar function calls for me to spawn at the rail you tard");
            mychar = Instantiate(Playerinfo.PI.allroles[role], gamesetup.GS.rails[0].position, gamesetup.GS.rails[0].rotation);
            groundMove.enabled = false;
            railMove.enabled = true;
            HP = 600;
            maxHP = 600;
            Destroy(EngineeringSphere);
        }else if(role == 2){
            Debug.Log("It's a drone niba");
            mychar = Instantiate(Playerinfo.PI.allroles[role], transform.position, transform.rotation, transform);
            groundMove.enabled = false;
            droneMove.enabled = true;
            Ammo = 500;
            Destroy(EngineeringSphere);
        }else if(role == 3){
            Debug.Log("Hero boi");
            mychar = Instantiate(Playerinfo.PI.allroles[role], transform.position, transform.rotation, transform);
            HP = 300;
            maxHP = 300;
            EngineeringSphere.SetActive(false);
            Destroy(EngineeringSphere);
        }else if(role == 4){
            mychar = Instantiate(Playerinfo.PI.allroles[role], transform.position, transform.rotation, transform);
        }else if(role == 1){
            mychar = Instantiate(Playerinfo.PI.allroles[role], transform.position, transform.rotation, transform);
            HP = 200;
            maxHP = 200;
            Destroy(EngineeringSphere);
        }
    }
}
