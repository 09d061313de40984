/*
 * Runs a phase countdown owned by the master client: the master keeps each phase's end in
 * PhotonNetwork time and every frame broadcasts the remaining seconds through an RPC, which every
 * client shows on a text mesh.
 */
using UnityEngine;
using Photon.Pun;

public class Grandtimer : MonoBehaviour
{

    public TextMesh cc;

    private PhotonView PV;


    private double phaseEndTime;
    private int timesCalled;
    private int MasterTimeStamp;


    private void Start()
    {
        cc.text = "";

        PV = GetComponent<PhotonView>();

        if (PhotonNetwork.IsMasterClient)
        {
            // Only the master sets an end time; the first phase lasts five seconds.
            phaseEndTime = PhotonNetwork.Time + 5f;
        }
        
        timesCalled = 0;
    }
    void Update()
    {
        if(phaseEndTime - PhotonNetwork.Time > 0 && PhotonNetwork.IsMasterClient)
        {
            PV.RPC("updateClock", RpcTarget.All, phaseEndTime - PhotonNetwork.Time);
        }
        else if (phaseEndTime - PhotonNetwork.Time < 0 && PhotonNetwork.IsMasterClient)
        {
            // The first expiry starts a 180-second phase and the second a 420-second one; after
            // that the end time no longer moves.
            RefreshTimes();
            PV.RPC("updateClock", RpcTarget.All, phaseEndTime - PhotonNetwork.Time);
        }
    }

    [PunRPC]
    void updateClock(double timeLeft)
    {
        // Under five seconds the text turns red; 4.6 seconds left prints as "5".
        if(timeLeft < 5f)
        {
            cc.color = Color.red;
        }
        else
        {
            cc.color = Color.white;
        }
        cc.text = timeLeft.ToString("f0");
    }

    void RefreshTimes()
    {
        if (timesCalled == 0)
        {
            timesCalled = timesCalled+1;
            phaseEndTime = PhotonNetwork.Time + 180;
        }
        else if (timesCalled == 1)
        {
            phaseEndTime = PhotonNetwork.Time + 420;
            timesCalled = timesCalled+1;
        }

    }
}
