using UnityEngine;
using Photon.Pun;

public class Grandtimer : MonoBehaviour
{

    public TextMesh cc;

    private PhotonView PV;


    private double theThreeMinuteTimer;
    private int timesCalled;
    private int MasterTimeStamp;


    private void Start()
    {
        cc.text = "";

        PV = GetComponent<PhotonView>();

        if (PhotonNetwork.IsMasterClient)
        {
            theThreeMinuteTimer = PhotonNetwork.Time + 5f;
        }
        
        timesCalled = 0;
    }
    void Update()
    {
        if(theThreeMinuteTimer - PhotonNetwork.Time > 0 && PhotonNetwork.IsMasterClient)
        {
            PV.RPC("updateClock", RpcTarget.All, theThreeMinuteTimer - PhotonNetwork.Time);
        }
        else if (theThreeMinuteTimer - PhotonNetwork.Time < 0 && PhotonNetwork.IsMasterClient)
        {
            RefreshTimes();
            PV.RPC("updateClock", RpcTarget.All, theThreeMinuteTimer - PhotonNetwork.Time);
        }
    }

    [PunRPC]
    void updateClock(double Tise)
    {
        if(Tise < 5f)
        {
            cc.color = Color.red;
        }
        else
        {
            cc.color = Color.white;
        }
        cc.text = Tise.ToString("f0");
    }

    void RefreshTimes()
    {
        if (timesCalled == 0)
        {
            timesCalled = timesCalled+1;
            theThreeMinuteTimer = PhotonNetwork.Time + 180;
        }
        else if (timesCalled == 1)
        {
            theThreeMinuteTimer = PhotonNetwork.Time + 420;
            timesCalled = timesCalled+1;
        }

    }
}
