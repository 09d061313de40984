/*
 * Connects to Photon at start and shows the start button once the master server answers. A click
 * then joins a random room. When that join fails, it creates a room with a random name, and it
 * retries with a new name whenever creation fails. Cancel swaps the buttons back and leaves the
 * room.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;


public class Photonlobbr : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Awake sets this to the latest instance, which gives static access.
    /// </summary>
    public static Photonlobbr lobby;
    public GameObject optionalstartbutton;
    public GameObject optionalcancelbutton;

    private void Awake()
    {
        lobby = this;
        // Stays hidden until OnConnectedToMaster, because matchmaking needs the master connection.
        optionalstartbutton.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        PhotonNetwork.ConnectUsingSettings();
    }

    public override void OnConnectedToMaster()
    {
        Debug.Log("Connected");
        optionalstartbutton.SetActive(true);
        PhotonNetwork.AutomaticallySyncScene = true;
    }

    public void OnStatrclick()
    {
        Debug.Log("Looking for match...");
        optionalstartbutton.SetActive(false);
        optionalcancelbutton.SetActive(true);
        PhotonNetwork.JoinRandomRoom();
    }

    public void OnCancel()
    {
        Debug.Log("Cancelled looking for match.");
        optionalcancelbutton.SetActive(false);
        optionalstartbutton.SetActive(true);
        PhotonNetwork.LeaveRoom();

    }

    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        Debug.Log("Failed to join");
        CreateRoom();
    }

    void CreateRoom()
    {
        // The int upper bound is exclusive, so this yields 0 to 9999 and names such as "Room4821".
        int randomRoomName = Random.Range(0, 10000);
        // The cast to byte keeps only the low 8 bits of maxPlayers.
        RoomOptions roomops = new RoomOptions() { IsVisible = true, IsOpen = true, MaxPlayers = (byte)MultiplayerSettings.multiplayerSetting.maxPlayers };
        PhotonNetwork.CreateRoom("Room" + randomRoomName, roomops);
    }

    public override void OnCreateRoomFailed(short returnCode, string message)
    {
        Debug.Log("Can't create room");
        CreateRoom();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
