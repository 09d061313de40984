/*
 * On the master client only, logs when an object with a PhotonView enters this trigger; other
 * clients ignore it.
 */
using UnityEngine;
using Photon.Pun;

public class ontriggerenter : MonoBehaviour{
    
    void OnTriggerEnter(Collider other){
        if (!PhotonNetwork.IsMasterClient){
            return;
        }
        if (other.GetComponent<PhotonView>() != null){
            Debug.Log("Yeet");
        }
    }
}
