/*
 * Holds a base's health, starting at 2000, and ends the game when it reaches zero or below. Only
 * the owning client accepts TakeDamage, then relays the amount to every other client through
 * telleveryone so all copies track the same total. On each client GameOver runs once, guarded by
 * Isgameover, and writes a message to every avatar's Gametext.
 */
using UnityEngine;
using Photon.Pun;
public class Base : MonoBehaviour
{
    public int basehealth;
    private bool Isgameover;
    GameObject[] allPlayers = new GameObject[10];
    PhotonView PV;
    void Start()
    {
        basehealth = 2000;
        PV = GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        if (basehealth <= 0 && !Isgameover){
            GameOver();
        }
      
    }

    public void TakeDamage(int AD) {
        if (!PV.IsMine) return;
        basehealth -= AD;
        PV.RPC("telleveryone", RpcTarget.Others, AD);
    }

    void GameOver() {
        Debug.Log("Well done, it's dead now. Just like my GPA dream");
        Isgameover = true;
        allPlayers = GameObject.FindGameObjectsWithTag("Avatar");
        Debug.Log(allPlayers[0].GetComponent<AvatarCom>().runicTimer.text);
        for (int i=0; i<allPlayers.Length; i++){
            allPlayers[i].GetComponent<AvatarCom>().Gametext.text = "GG guys, someone killed a base.";
        }
        
        
    }

    [PunRPC]
    void telleveryone(int ad){
        basehealth -= ad;
    }
}
