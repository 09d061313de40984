/*
 * Supply zone on an avatar. While another avatar stands inside, each press of U gives it 105 ammo
 * through AvatarCom.stockAmmo, which only takes effect where the receiving avatar is owned by this
 * client.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class canIgetsomebulletstonight : MonoBehaviour
{
    private PhotonView PV;
    void Start()
    {
        PV = GetComponent<PhotonView>();
        // Remote copies remove this component, so only the owner's client reacts to the trigger.
        if(!PV.IsMine){
            Destroy(this);
        }
    }
    void OnTriggerEnter(Collider other) {
        GetComponentInParent<AvatarCom>().Gametext.text = "Engineer?";
    }
    void OnTriggerStay(Collider other) {
        if(Input.GetKeyDown(KeyCode.U) && other.GetComponentInParent<AvatarCom>() != null) {
            Debug.Log("Just so I know I'm actualy pressing something");
            other.GetComponentInParent<AvatarCom>().stockAmmo(105);
        }
    }
}
