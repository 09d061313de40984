/*
 * Follow camera that sits at the target's position plus an offset and turns with the mouse.
 * Without a PhotonView it always runs; with one, it runs only for the owner. icon switches to a
 * fixed top-down view at height 12. youdedson freezes the camera, and after 5 seconds DeathTimer
 * respawns the avatar by setting AvatarCom health to 200 and clearing its ded flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Photon.Pun;

public class camerafollow : MonoBehaviour
{
    public Transform target; 
    public float smoothsp = 0.8f; 
    public Vector3 offset; 
    public bool icon;
    public float speedH = 2.0f; 
    public float speedv = 2.0f; 
    private float yaw; 
    private float pitch;
    private bool ded;
    private PhotonView PV;

    void Start() {
        PV = GetComponent<PhotonView>();
    }

    void LateUpdate() {
        if(PV == null){
            yaw += speedH * Input.GetAxis("Mouse X");
            pitch -= speedv * Input.GetAxis("Mouse Y"); 
            transform.position = target.position + offset; 
            transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);
        }
        else if (PV.IsMine){

            // Yaw and pitch keep collecting mouse input even while ded, so the view jumps to the
            // collected angle on respawn.
            yaw += speedH * Input.GetAxis("Mouse X");
            pitch -= speedv * Input.GetAxis("Mouse Y");

            // The top-down view ignores ded and keeps following.
            if (icon){
                transform.position = new Vector3(target.position.x , 12 , target.position.z);
                transform.eulerAngles = new Vector3(90, 0, 0);      
            }
            else if(!ded){
                transform.position = target.position + offset; 
                transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);
            }
            
        }
    }

    public void youdedson(){
        ded = true;
        StartCoroutine(DeathTimer());
    }

    IEnumerator DeathTimer(){
        yield return new WaitForSeconds(5);
        ded = false;
        GetComponent<AvatarCom>().currentHealth = 200;
        GetComponent<AvatarCom>().ded = false;
    }
}
