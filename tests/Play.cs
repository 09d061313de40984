// What the tests share: the host started afresh, its commands, the printed log and lookups.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    readonly StringWriter log = new StringWriter();

    protected string Log => log.ToString();

    protected void Boot(int scene = 0, bool delayStart = false)
    {
        Console.SetOut(log);
        Host.Boot(scene, delayStart);
    }

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    protected int Count(string line) => Regex.Matches(Log, Regex.Escape(line)).Count;

    protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);

    protected static T Find<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>Chooses the role in the menu, starts and plays until the avatar stands in the arena.</summary>
    protected AvatarCom Arena(int role)
    {
        Boot();
        Run("", "click role" + role, "click start", "x4");
        return Find<AvatarCom>("PlayerAvatar(Clone)");
    }

    /// <summary>Another player's avatar as this client sees it: its views are not mine.</summary>
    protected static AvatarCom Other(float x, float z, float yaw = 0)
    {
        var go = PhotonNetwork.Instantiate("PhotonPrefabs/PlayerAvatar", new Vector3(x, 0, z), Quaternion.Euler(0, yaw, 0), 0);
        var bob = new Player { NickName = "Bob" };
        go.GetComponent<PhotonView>().TransferOwnership(bob);
        go.GetComponentInChildren<canIgetsomebulletstonight>().GetComponent<PhotonView>().TransferOwnership(bob);
        return go.GetComponent<AvatarCom>();
    }
}
