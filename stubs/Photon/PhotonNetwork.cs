// Stand-in for Photon PUN 2's client and Photon's cloud (a game server), which can't be had here: this
// process is the only client, StandInServer holds the rooms, and callbacks answer at once.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public enum RpcTarget { All, Others, MasterClient, AllBuffered, OthersBuffered }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PunRPC : Attribute { }

    public class ServerSettings
    {
        public AppSettings AppSettings = new AppSettings();
    }

    public static class PhotonNetwork
    {
        static readonly List<object> targets = new List<object>();

        public static ServerSettings PhotonServerSettings { get; private set; } = new ServerSettings();
        public static bool IsConnected { get; private set; }
        public static bool AutomaticallySyncScene { get; set; }
        public static Player LocalPlayer { get; private set; } = new Player();
        public static Room CurrentRoom { get; private set; }
        public static Player[] PlayerList => CurrentRoom?.Players.OrderBy(p => p.ActorNumber).ToArray() ?? new Player[0];
        public static bool IsMasterClient => CurrentRoom != null && CurrentRoom.Master == LocalPlayer;
        public static string NickName { get => LocalPlayer.NickName; set => LocalPlayer.NickName = value; }
        /// <summary>
        /// Real PUN gives the server's shared clock here; this stub returns the local Unity time,
        /// which Engine.Reset sets back to zero.
        /// </summary>
        public static double Time => UnityEngine.Time.time;

        internal static void Reset()
        {
            targets.Clear();
            StandInServer.rooms.Clear();
            IsConnected = AutomaticallySyncScene = false;
            CurrentRoom = null;
            LocalPlayer = new Player();
            PhotonServerSettings = new ServerSettings();
        }

        /// <summary>A target added twice is called once.</summary>
        public static void AddCallbackTarget(object target)
        {
            if (!targets.Contains(target)) targets.Add(target);
        }

        public static void RemoveCallbackTarget(object target) => targets.Remove(target);

        internal static void Callback<T>(Action<T> call)
        {
            foreach (var t in targets.ToArray().OfType<T>())
                try { call(t); }
                catch (Exception e) { Engine.Print(e); }
        }

        public static bool ConnectUsingSettings()
        {
            IsConnected = true;
            // PUN connects asynchronously and calls OnConnectedToMaster later; this stub calls it
            // before returning.
            Callback<MonoBehaviourPunCallbacks>(t => t.OnConnectedToMaster());
            return true;
        }

        public static void Disconnect()
        {
            LeaveRoom();
            IsConnected = false;
        }

        public static bool JoinRandomRoom()
        {
            // Joining and creating also answer at once in this stub, instead of after a server
            // round trip as in PUN.
            var room = StandInServer.rooms.FirstOrDefault(r => r.IsOpen && r.IsVisible && (r.MaxPlayers == 0 || r.PlayerCount < r.MaxPlayers));
            if (room == null)
                Callback<MonoBehaviourPunCallbacks>(t => t.OnJoinRandomFailed(32760, "No match found"));
            else
                Enter(room);
            return true;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions)
        {
            if (StandInServer.rooms.Any(r => r.Name == roomName))
            {
                Callback<MonoBehaviourPunCallbacks>(t => t.OnCreateRoomFailed(32766, "A game with the specified id already exists."));
                return true;
            }
            var room = new Room(roomName, roomOptions);
            StandInServer.rooms.Add(room);
            Enter(room);
            return true;
        }

        static void Enter(Room room)
        {
            LocalPlayer.ActorNumber = ++room.lastActor;
            room.Players.Add(LocalPlayer);
            CurrentRoom = room;
            Callback<MonoBehaviourPunCallbacks>(t => t.OnJoinedRoom());
        }

        /// <summary>
        /// PUN follows a leave with OnLeftRoom and a disconnect with OnDisconnected; this stub
        /// sends neither callback.
        /// </summary>
        public static bool LeaveRoom()
        {
            if (CurrentRoom == null) return false;
            CurrentRoom.Players.Remove(LocalPlayer);
            if (CurrentRoom.PlayerCount == 0) StandInServer.rooms.Remove(CurrentRoom);
            CurrentRoom = null;
            return true;
        }

        public static void LoadLevel(int levelNumber) => UnityEngine.SceneManagement.SceneManager.LoadScene(levelNumber);

        /// <summary>Instantiates a prefab from Resources with every PhotonView owned by this client.</summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            var go = UnityEngine.Object.Instantiate((GameObject)Resources.Load(prefabName), position, rotation);
            foreach (var view in Engine.Tree(go).SelectMany(g => g.components).OfType<PhotonView>()) view.TransferOwnership(LocalPlayer);
            return go;
        }
    }

    /// <summary>The server's part, for the host: other players join or leave the current room. No code
    /// of theirs runs here.</summary>
    public static class StandInServer
    {
        internal static readonly List<Room> rooms = new List<Room>();

        public static bool Join(string nickName)
        {
            var room = PhotonNetwork.CurrentRoom;
            if (room == null || !room.IsOpen || room.MaxPlayers != 0 && room.PlayerCount >= room.MaxPlayers) return false;
            var player = new Player { NickName = nickName, ActorNumber = ++room.lastActor };
            room.Players.Add(player);
            PhotonNetwork.Callback<IInRoomCallbacks>(t => t.OnPlayerEnteredRoom(player));
            return true;
        }

        public static bool Leave(string nickName)
        {
            var room = PhotonNetwork.CurrentRoom;
            var player = room?.Players.FirstOrDefault(p => p.NickName == nickName && p != PhotonNetwork.LocalPlayer);
            if (player == null) return false;
            room.Players.Remove(player);
            PhotonNetwork.Callback<IInRoomCallbacks>(t => t.OnPlayerLeftRoom(player));
            return true;
        }
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviour, IInRoomCallbacks
    {
        public virtual void OnEnable() => PhotonNetwork.AddCallbackTarget(this);
        public virtual void OnDisable() => PhotonNetwork.RemoveCallbackTarget(this);
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnCreateRoomFailed(short returnCode, string message) { }
        public virtual void OnPlayerEnteredRoom(Player newPlayer) { }
        public virtual void OnPlayerLeftRoom(Player otherPlayer) { }
    }

    public class PhotonView : MonoBehaviour
    {
        [NonSerialized] Player owner;

        /// <summary>A scene view (no owner) belongs to the master client.</summary>
        public bool IsMine => owner != null ? owner == PhotonNetwork.LocalPlayer : PhotonNetwork.IsMasterClient;
        public void TransferOwnership(Player newPlayer) => owner = newPlayer;

        /// <summary>Calls the [PunRPC] method on this object's scripts where the target includes this
        /// client: All and AllBuffered here, MasterClient when this client is master, Others no one.</summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            // Others and OthersBuffered reach no one in this stub, whereas PUN sends them to every
            // other client in the room.
            bool here = target == RpcTarget.MasterClient ? PhotonNetwork.IsMasterClient : target != RpcTarget.Others && target != RpcTarget.OthersBuffered;
            if (!here) return;
            var found = false;
            foreach (var b in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToArray())
            {
                var m = Engine.Find(b.GetType(), methodName);
                if (m == null || !m.IsDefined(typeof(PunRPC), false)) continue;
                found = true;
                Engine.Invoke(m, b, parameters);
            }
            if (!found) Debug.Log($"PhotonView of {name} has no RPC method {methodName}");
        }
    }
}

namespace Photon.Pun.UtilityScripts
{
    using Photon.Realtime;

    public static class ScoreExtensions
    {
        /// <summary>
        /// PUN's SetScore goes through SetCustomProperties so other clients receive the score; this
        /// stub only writes the local table.
        /// </summary>
        public static void SetScore(this Player player, int newScore) => player.CustomProperties["score"] = newScore;
    }
}
