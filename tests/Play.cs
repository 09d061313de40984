// What the tests share: the host started afresh, its commands, the printed log and lookups.
using System;
using System.IO;
using System.Linq;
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

    protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);

    protected static T Find<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>Chooses the role in the menu, starts and plays until the avatar stands in the arena.</summary>
    protected AvatarCom Arena(int role)
    {
        Boot();
        Run("", "click role" + role, "click start", "x4");
        return Find<AvatarCom>("PlayerAvatar(Clone)");
    }
}
