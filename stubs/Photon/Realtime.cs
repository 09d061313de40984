// Stand-in for Photon Realtime's types (part of the Photon stand-in): players, rooms, room options,
// the in-room callbacks and the app settings; ExitGames' Hashtable for custom properties.
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object> { }
}

namespace Photon.Realtime
{
    public class Player
    {
        public string NickName = "";
        public int ActorNumber;
        public ExitGames.Client.Photon.Hashtable CustomProperties = new ExitGames.Client.Photon.Hashtable();
    }

    public class RoomOptions
    {
        public bool IsVisible = true;
        public bool IsOpen = true;
        public byte MaxPlayers;
    }

    public class Room
    {
        internal int lastActor;
        public string Name { get; }
        public bool IsOpen { get; set; }
        public bool IsVisible { get; set; }
        public byte MaxPlayers { get; }
        public List<Player> Players { get; } = new List<Player>();
        public int PlayerCount => Players.Count;
        /// <summary>The master client is the player in the room who joined first.</summary>
        public Player Master => Players.OrderBy(p => p.ActorNumber).FirstOrDefault();

        public Room(string name, RoomOptions options)
        {
            Name = name;
            IsOpen = options.IsOpen;
            IsVisible = options.IsVisible;
            MaxPlayers = options.MaxPlayers;
        }
    }

    public interface IInRoomCallbacks
    {
        void OnPlayerEnteredRoom(Player newPlayer);
        void OnPlayerLeftRoom(Player otherPlayer);
    }

    public class AppSettings
    {
        public string AppIdChat = "";
    }
}
