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
    private Playermovement MS;
    private betterrailscript MS2;
    private Dronemove MS3;
    private camerafollow CS;
    public Slider heal;
    public Rigidbody rb;
    public GameObject EngineeringSphere;
    public int Ammo;
    void Start(){
        PV = GetComponent<PhotonView>();
        MS = GetComponent<Playermovement>();
        MS2 = GetComponent<betterrailscript>();
        MS3 = GetComponent<Dronemove>();
        CS = GetComponent<camerafollow>();
        rb = GetComponent<Rigidbody>();
        HP = 100;
        maxHP = 100;
        Ammo = 0;
        if(PV.IsMine){
            PV.RPC("RPC_AddChar", RpcTarget.AllBuffered, Playerinfo.PI.role);
        }else{
            Destroy(cam);
            Destroy(AL);
            Debug.Log("Camera and AL destory");
        }
        
    }

    public void stopmove(){
        MS.youdeadson(true);
        MS2.enabled = false;
        MS3.enabled = false;
        CS.youdedson();
    }

    public int returnchra(){
        return Charval;
    }

    [PunRPC]
    private void RPC_AddChar(int whichr){
        Charval = whichr;
        if(whichr == 0){
            Debug.Log("Rpc_addchar function calls for me to spawn at the rail you tard");
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], gamesetup.GS.rails[0].position, gamesetup.GS.rails[0].rotation);
            MS.enabled = false;
            MS2.enabled = true;
            HP = 600;
            maxHP = 600;
            Destroy(EngineeringSphere);
        }else if(whichr == 2){
            Debug.Log("It's a drone niba");
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], transform.position, transform.rotation, transform);
            MS.enabled = false;
            MS3.enabled = true;
            Ammo = 500;
            Destroy(EngineeringSphere);
        }else if(whichr == 3){
            Debug.Log("Hero boi");
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], transform.position, transform.rotation, transform);
            HP = 300;
            maxHP = 300;
            EngineeringSphere.SetActive(false);
            Destroy(EngineeringSphere);
        }else if(whichr == 4){
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], transform.position, transform.rotation, transform);
        }else if(whichr == 1){
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], transform.position, transform.rotation, transform);
            HP = 200;
            maxHP = 200;
            Destroy(EngineeringSphere);
        }
    }
}
