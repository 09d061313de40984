/*
 * Represents one client in the match: its owner asks the master for a team, the master hands out
 * teams alternately through gamesetup and broadcasts the result, and once a team is known the
 * owner spawns its avatar at a spawn point for that team.
 */
using System.IO;
using UnityEngine;
using Photon.Pun;
using Photon;

public class PhotonPlayer : MonoBehaviour
{
    public PhotonView PV;
    public GameObject myAvatar;
    public int myTeam;
    public int playerNum;

    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();

        if (PV.IsMine)
        {
            // The team is assigned on the master's copy of this object, not locally.
            PV.RPC("RPC_Team", RpcTarget.MasterClient);
        }
        playerNum = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // myTeam stays 0 until the team RPC arrives, so spawning waits for it.
        if (myAvatar == null && myTeam != 0)
        {
            if (myTeam == 1)
            {
                // The integer Random.Range excludes its upper bound, so any index of SPP can be
                // picked.
                int spawnPicker = UnityEngine.Random.Range(0, gamesetup.GS.SPP.Length);

                if (PV.IsMine)
                {
                    // Role 0 spawns at the first rail whatever its team.
                    if(Playerinfo.PI.role == 0)
                    {
                        myAvatar = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.rails[0].position, gamesetup.GS.rails[0].rotation, 0);
                    }
                    else
                    {
                        myAvatar = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.SPP[spawnPicker].position, gamesetup.GS.SPP[spawnPicker].rotation, 0);
                    }
                }
                
            }
            else
            {
                int spawnPicker = UnityEngine.Random.Range(0, gamesetup.GS.otherSPP.Length);

                if (PV.IsMine)
                {
                    if(Playerinfo.PI.role == 0)
                    {
                        myAvatar = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.rails[0].position, gamesetup.GS.rails[0].rotation, 0);
                    }
                    else
                    {
                        myAvatar = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.otherSPP[spawnPicker].position, gamesetup.GS.otherSPP[spawnPicker].rotation, 0);
                    }
                }
                
            }
        }
    }

    [PunRPC]

    void RPC_Team()
    {
        // Takes the current team and then toggles it, so consecutive requests alternate between
        // teams 1 and 2.
        myTeam = gamesetup.GS.teamnum;
        gamesetup.GS.UTeam();
        // Buffered, so players who join later also receive this object's team.
        PV.RPC("RPC_Sendteam", RpcTarget.OthersBuffered, myTeam);
    }

    [PunRPC]

    void RPC_Sendteam(int team)
    {
        myTeam = team;
    }
}
