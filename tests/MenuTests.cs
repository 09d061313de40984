/*
 * Checks the flow from the menu into the arena: role choice and its storage, connecting, joining
 * or creating rooms, the delayed start, team and spawn assignment, per-role avatar setup, leaving,
 * and the chat panel. Tests start from Boot on scene 0, passing delayStart when the lobby's start
 * and cancel buttons must be exercised. Host lines such as "joins Bob" and "leaves Bob" stand for
 * a second client. Assertions read Photon state, PlayerPrefs, the singletons Playerinfo.PI,
 * Photonlobbr.lobby and Phoom.room, and the printed log.
 */
using System;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void ChosenRoleLandsInPlayerinfoAndPrefs()
    {
        Boot();
        Run("");
        // The first frame stores role 0 under MyChar, and clicking role3 updates both the
        // Playerinfo singleton and the pref.
        Assert.Equal(0, PlayerPrefs.GetInt("MyChar", -1));
        Run("click role3");
        Assert.Equal(3, Playerinfo.PI.role);
        Assert.Equal(3, PlayerPrefs.GetInt("MyChar"));
        var info = Playerinfo.PI;
        Run("click start", "x2");
        // The same Playerinfo instance is still found after starting, so it outlives the menu
        // scene.
        Assert.Same(info, Find<Playerinfo>("Playerinfo"));
    }

    [Fact]
    public void LobbyConnectsThenJoinsAndCancels()
    {
        Boot(0, delayStart: true);
        var lobby = Photonlobbr.lobby;
        Assert.False(lobby.optionalstartbutton.activeSelf);
        Run("");
        Assert.True(PhotonNetwork.IsConnected);
        // The start button shows only once connected. Starting joins a room whose name begins with
        // Room and takes up to 4 players, and cancel leaves it and swaps the buttons back.
        Assert.True(lobby.optionalstartbutton.activeSelf);
        Run("click start");
        Assert.StartsWith("Room", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(4, PhotonNetwork.CurrentRoom.MaxPlayers);
        Run("click cancel");
        Assert.Null(PhotonNetwork.CurrentRoom);
        Assert.True(lobby.optionalstartbutton.activeSelf);
        Assert.False(lobby.optionalcancelbutton.activeSelf);
    }

    [Fact]
    public void FailedJoinCreatesRoomAndTakenNameTriesAnother()
    {
        Boot(0, delayStart: true);
        // Seed 7 makes the random room name repeatable: the first start fails to join, so it
        // creates that room, and Bob then joins it.
        UnityEngine.Random.InitState(7);
        Run("", "click start");
        var first = PhotonNetwork.CurrentRoom;
        Assert.Contains("Failed to join", Log);
        Run("joins Bob");
        // The first room is closed and the seed is set to 7 again, so the next start picks the
        // same name. Creation then fails with Can't create room, and a different name is used.
        first.IsOpen = false;
        Run("click cancel");
        UnityEngine.Random.InitState(7);
        Run("click start");
        Assert.Contains("Can't create room", Log);
        Assert.NotEqual(first.Name, PhotonNetwork.CurrentRoom.Name);
    }

    [Fact]
    public void DelayedStartCountsDownOncePlayersAreThere()
    {
        Boot(0, delayStart: true);
        int loads = 0;
        // The handler adds up each loaded scene's build index. A total of 0 means no scene other
        // than index 0 loaded, and 1 means exactly one load of scene 1.
        Action<Scene, LoadSceneMode> count = (s, m) => loads += s.buildIndex;
        SceneManager.sceneLoaded += count;
        Run("", "click start", "wait 6");
        int alone = loads;
        Run("joins Bob", "wait 5.1", "wait 7");
        SceneManager.sceneLoaded -= count;
        Assert.Equal(0, alone);
        Assert.Equal(1, loads);
        // After Bob joined, the countdown loaded the game scene and closed the room, but no
        // network player exists until a client reports the scene loaded.
        Assert.False(PhotonNetwork.CurrentRoom.IsOpen);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "PhotonNetworkPlayer(Clone)");
        // Bob's part: his client reports the game scene loaded.
        Phoom.room.GetComponent<PhotonView>().RPC("RPC_LoadedGameScene", RpcTarget.MasterClient);
        Assert.NotNull(Find("PhotonNetworkPlayer(Clone)"));
        Run("leaves Bob");
        // After Bob leaves, one playing player remains.
        Assert.Equal(1, Phoom.room.playingPlayers);
    }

    [Fact]
    public void PlayersGetAlternateTeamsAndTheirSpawns()
    {
        var me = Arena(1);
        // The first player gets team 1 and spawns at x 0 with z of 0 or -1.5; a second player gets
        // team 2 and z of -6 or -7.5.
        Assert.Equal(1, Find<PhotonPlayer>("PhotonNetworkPlayer(Clone)").myTeam);
        Assert.Equal(0, me.transform.position.x);
        Assert.Contains(me.transform.position.z, new[] { 0f, -1.5f });
        var second = PhotonNetwork.Instantiate("PhotonPrefabs/PhotonNetworkPlayer", Vector3.zero, Quaternion.identity, 0).GetComponent<PhotonPlayer>();
        Run("x2");
        Assert.Equal(2, second.myTeam);
        Assert.Contains(second.myAvatar.transform.position.z, new[] { -6f, -7.5f });
    }

    [Theory]
    [InlineData(0, 600, 0, "betterrailscript")]
    [InlineData(1, 200, 0, "Playermovement")]
    [InlineData(2, 100, 500, "Dronemove")]
    [InlineData(3, 300, 0, "Playermovement")]
    [InlineData(4, 100, 0, "Playermovement")]
    public void EachRoleGetsItsModelHealthAmmoAndMovement(int role, int hp, int ammo, string mover)
    {
        var me = Arena(role);
        var setup = me.GetComponent<AvatarSetup>();
        Assert.Equal(hp, setup.maxHP);
        Assert.Equal(hp.ToString(), me.HPB.text);
        Assert.Equal(ammo.ToString(), me.AmmoText.text);
        MonoBehaviour[] movers = { me.GetComponent<Playermovement>(), me.GetComponent<betterrailscript>(), me.GetComponent<Dronemove>() };
        // Exactly one movement script is enabled per role, the one named in the mover column.
        Assert.Equal(new[] { mover }, movers.Where(m => m.enabled).Select(m => m.GetType().Name));
        // Only the engineer gets an EngineeringSphere, the model name starts with the role's name,
        // and the rail role is placed on x = -8.
        Assert.Equal(role == 4, setup.EngineeringSphere != null);
        Assert.StartsWith(new[] { "Rail", "Infantry", "Drone", "Hero", "Engineer" }[role], setup.mychar.name);
        if (role == 0) Assert.Equal(-8, me.transform.position.x);
    }

    [Fact]
    public void AnotherPlayersAvatarLosesCameraListenerAndHud()
    {
        Arena(1);
        var other = Other(3, 5);
        Run("");
        // A remote avatar keeps no camera, audio listener or slider. HPB is checked with ==
        // because Unity's overloaded equality also counts a destroyed component as null, which
        // Assert.Null would not.
        Assert.Null(other.GetComponentInChildren<Camera>());
        Assert.Null(other.GetComponentInChildren<AudioListener>());
        Assert.Null(other.GetComponentInChildren<Slider>());
        Assert.True(other.HPB == null);
    }

    [Fact]
    public void LeavingDisconnectsAndReturnsToTheMenu()
    {
        Arena(1);
        var settings = MultiplayerSettings.multiplayerSetting;
        // Leaving returns to the lobby with no room and no avatar left, while MultiplayerSettings
        // stays a single, unchanged instance.
        Run("click leave", "x2");
        Assert.NotNull(Find("Photonlobbr"));
        Assert.Null(PhotonNetwork.CurrentRoom);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "PlayerAvatar(Clone)");
        Assert.Same(settings, MultiplayerSettings.multiplayerSetting);
        Assert.Single(Engine.Objects, g => g.name == "MultiplayerSettings");
    }

    [Fact]
    public void ChannelButtonShowsItsChannel()
    {
        Boot();
        // The channel label starts at general, and clicking the channel button shows general as
        // the current channel.
        Assert.Equal("general", Find<Text>("ChannelLabel").text);
        Run("click channel");
        Assert.Equal("general", Find<Text>("CurrentChannel").text);
    }

    [Fact]
    public void ChatAppIdWarningClearsOnceSet()
    {
        Boot();
        Run("");
        Assert.StartsWith("<Color=Red>WARNING:", Find<Text>("Description").text);
        // The description warns in red until a chat app id is set, and it is empty after the next
        // frame.
        PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat = "chat-app";
        Run("");
        Assert.Equal("", Find<Text>("Description").text);
    }

    [Fact]
    public void HiddenButtonTakesNoClick()
    {
        Boot(0, delayStart: true);
        Run("", "click cancel");
        // A click on the hidden cancel button is logged as taken by nothing. The second start
        // click is logged the same way, because start hides after the first, and the final cancel
        // leaves the room.
        Assert.Contains("click cancel: nothing took it", Log);
        Run("click start", "click start");
        Assert.Equal(1, Count("click start: nothing took it"));
        Run("click cancel");
        Assert.Null(PhotonNetwork.CurrentRoom);
    }
}
