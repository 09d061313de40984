/*
 * Manages the room lifecycle as a persistent singleton: it counts players as they join and leave,
 * runs a start countdown when delayed start is on, and has the master client load the game scene.
 * After that scene loads, each client either spawns its network player directly or, with delayed
 * start, reports to the master, which tells every client to spawn once all have loaded.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using System.IO;
using UnityEngine.SceneManagement;
using ExitGames.Client.Photon;

using System.Net.WebSockets;

public class Phoom : MonoBehaviourPunCallbacks, IInRoomCallbacks
{
    public static Phoom room;
    private PhotonView PV;

    public bool Game;
    public int currentScence;


    Player[] photonPlayers;
    public int waitingPlayers;
    public int numInRoom,  playingPlayers;

    bool readytoCount;
    bool readytoStart;

    public float startingTime;
    float notFullCountdown;
    float fullRoomCountdown;
    float timetoStart;

    private void Awake()
    {
        if(Phoom.room == null)
        {
            Phoom.room = this;
        }
        else
        {
            if(Phoom.room != this)
            {
                // Unlike MultiplayerSettings, a newer instance replaces the older one by
                // destroying the older one's game object.
                Destroy(Phoom.room.gameObject);
                Phoom.room = this;
            }
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Registration lets this object receive room callbacks; sceneLoaded hooks Onfinishedload,
        // and OnDisable undoes both.
        PhotonNetwork.AddCallbackTarget(this);
        SceneManager.sceneLoaded += Onfinishedload;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        PhotonNetwork.RemoveCallbackTarget(this);
        SceneManager.sceneLoaded -= Onfinishedload;
    }

    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();
         readytoCount = false;
         readytoStart = false;
         notFullCountdown = startingTime;
         // The full-room countdown is fixed at six seconds, while the partial-room countdown
         // starts at startingTime.
         fullRoomCountdown = 6;
         timetoStart = startingTime;
    }

    // Update is called once per frame
    void Update()
    {
            if(MultiplayerSettings.multiplayerSetting.delayStart == true)
        {
            // With a lone player, both countdowns and both flags are reset on every frame.
            if(waitingPlayers == 1)
            {
                restartTimer();
            }

            if(Game == false)
            {
                // A full room takes priority and its six-second countdown is copied over the other
                // one. Example with startingTime 20 and maxPlayers 4: a second player starts a
                // 20-second count, and the fourth switches it to six seconds.
                if(readytoStart == true)
                {
                    fullRoomCountdown -= Time.deltaTime;
                    notFullCountdown = fullRoomCountdown;
                    timetoStart = notFullCountdown;
                }
                else if(readytoCount == true)
                {
                    notFullCountdown -= Time.deltaTime;
                    timetoStart = notFullCountdown;
                }
                Debug.Log("Time to start" + timetoStart);
                // StartGame sets Game, which stops this countdown from running again.
                if(timetoStart <= 0)
                {
                    StartGame();
                }
            }
        }
    }

    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        Debug.Log("Joined!");
        photonPlayers = PhotonNetwork.PlayerList;
        waitingPlayers = photonPlayers.Length;
        numInRoom = waitingPlayers;
        // The nickname is the player count at join time, for example "3" for the third player in.
        PhotonNetwork.NickName = numInRoom.ToString();

        if(MultiplayerSettings.multiplayerSetting.delayStart == true)
        {
            Debug.Log("Waiting for the room and the players");
            if (waitingPlayers > 1)
            {
                readytoCount = true;
            }
            if (waitingPlayers == MultiplayerSettings.multiplayerSetting.maxPlayers)
            {
                readytoStart = true;
                if (PhotonNetwork.IsMasterClient)
                {

                }
                else
                {
                    PhotonNetwork.CurrentRoom.IsOpen = false;
                }
            }
        }
        else
        {
            StartGame();
        }

    }
    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        base.OnPlayerEnteredRoom(newPlayer);
        Debug.Log("Someone else joined");

        photonPlayers = PhotonNetwork.PlayerList;
        // Counted by increment instead of from the list length, so it builds on the value taken in
        // OnJoinedRoom.
        waitingPlayers++;

        if(MultiplayerSettings.multiplayerSetting.delayStart == true)
        {
            Debug.Log("Waiting for more room and players?");

            if (waitingPlayers > 1)
            {
                readytoCount = true;
            }

            if(waitingPlayers == MultiplayerSettings.multiplayerSetting.maxPlayers)
            {
                readytoStart = true;

                if (!PhotonNetwork.IsMasterClient)
                {
                    return;
                }
                // Only the master closes the room once it is full.
                PhotonNetwork.CurrentRoom.IsOpen = false;
            }

        }
    }

    void StartGame()
    {
        Game = true;
        // Non-master clients only mark the game as started; the master loads the level.
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }

        if (MultiplayerSettings.multiplayerSetting.delayStart == true) 
        {
            PhotonNetwork.CurrentRoom.IsOpen = false;
        }
        
        PhotonNetwork.LoadLevel(MultiplayerSettings.multiplayerSetting.multiScene);
    }

    private void restartTimer()
    {
        notFullCountdown = startingTime;
        timetoStart = startingTime;
        fullRoomCountdown = 6;
        readytoCount = false;
        readytoStart = false;
    }

    void Onfinishedload(Scene s, LoadSceneMode m)
    {
        currentScence = s.buildIndex;
        if(currentScence == MultiplayerSettings.multiplayerSetting.multiScene)
        {
            Game = true;
            if (MultiplayerSettings.multiplayerSetting.delayStart == true)
            {
                // With delayed start, each client reports to the master instead of spawning right
                // away.
                PV.RPC("RPC_LoadedGameScene", RpcTarget.MasterClient);
            }
            else
            {
                RPC_CreatePlayer();
            }
        }
    }
    [PunRPC]

    private void RPC_LoadedGameScene()
    {
        // Spawning is triggered once the count equals the player list length, for example on the
        // fourth report in a four-player room.
        playingPlayers++;
        if(playingPlayers == PhotonNetwork.PlayerList.Length)
        {
            PV.RPC("RPC_CreatePlayer", RpcTarget.All);
        }
    }

    [PunRPC]

    private void RPC_CreatePlayer()
    {
        // Creates a networked instance of the PhotonPrefabs/PhotonNetworkPlayer prefab, owned by
        // the calling client, at this object's position.
        PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "PhotonNetworkPlayer"), transform.position, Quaternion.identity, 0); 
    }

    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        base.OnPlayerLeftRoom(otherPlayer);
        Debug.Log(otherPlayer.NickName + "ragequit.");
        // Both counters drop, so they stay in step with the players still in the room.
        waitingPlayers--;
        playingPlayers--;
    }


}
