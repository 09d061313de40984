// The host's scenes and prefabs, built in code with only what the scripts look up; models are blank
// placeholder GameObjects. Arena layout: spawns on x = 0 facing +z, the runes at z = 10 with the middle
// one straight ahead, the base plates behind them at z = 14, regen at x = -4, the steps at x = 4 and
// the island top at (4, 0, 6), the rail from (-8, 0, 0) to (-8, 0, 12).
using System.Linq;
using Photon.Chat;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builders that Host.Boot hands to the engine: Prefabs runs once through Engine.Build, and Menu,
/// Arena and Practice become the builders for scene indices 0, 1 and 2, so each runs again whenever
/// its scene loads.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Filled by Prefabs and read by Menu, so Prefabs must run before the first Menu build.
    /// </summary>
    static GameObject[] roles;

    /// <summary>
    /// Makes a named object under parent, or at the root when parent is null, and puts it at (x, y,
    /// z) as a world position rather than an offset from the parent. A child of an object at z = 14
    /// is therefore also given z = 14.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Gives the object a trigger box of the given size centred on it, then adds script T and
    /// returns it so the caller can fill the script's fields.
    /// </summary>
    static T Trigger<T>(GameObject go, float x, float y, float z) where T : MonoBehaviour
    {
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(x, y, z);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Each prefab is registered in Resources under the name later given to Resources.Load, such as
    /// PhotonPrefabs/PlayerAvatar.
    /// </summary>
    public static void Prefabs()
    {
        foreach (var name in new[] { "17mm", "42mm" })
        {
            var bullet = Obj(name);
            bullet.tag = "bullets";
            // With gravity off, a bullet keeps a straight line at whatever velocity it is given.
            bullet.AddComponent<Rigidbody>().useGravity = false;
            Trigger<bulletinfo>(bullet, 0.2f, 0.2f, 0.2f);
            Resources.Add(name, bullet);
        }
        var player = Obj("PhotonNetworkPlayer");
        player.AddComponent<PhotonView>();
        player.AddComponent<PhotonPlayer>();
        Resources.Add("PhotonPrefabs/PhotonNetworkPlayer", player);

        var avatar = Obj("PlayerAvatar");
        avatar.tag = "Avatar";
        avatar.AddComponent<PhotonView>();
        avatar.AddComponent<CharacterController>();
        avatar.AddComponent<Rigidbody>();
        var setup = avatar.AddComponent<AvatarSetup>();
        var com = avatar.AddComponent<AvatarCom>();
        com.bulletspeed = 20;
        com.attackspeed = 5;
        var walk = avatar.AddComponent<Playermovement>();
        walk.movespeed = 2;
        // The rail and drone movers start disabled, so a fresh avatar moves only through
        // Playermovement.
        var rail = avatar.AddComponent<betterrailscript>();
        rail.speed = 0.5f;
        rail.enabled = false;
        var drone = avatar.AddComponent<Dronemove>();
        drone.movespeed = 3;
        drone.enabled = false;
        avatar.AddComponent<camerafollow>().target = avatar.transform;
        // The avatar prefab sits at the origin, so this world position is also the gun's offset
        // from the avatar: 0.35 up and 0.5 ahead.
        com.bulletorg = Obj("Gun", 0, 0.35f, 0.5f, avatar).transform;
        var cam = Obj("Camera", 0, 0, 0, avatar);
        setup.cam = cam.AddComponent<Camera>();
        setup.AL = cam.AddComponent<AudioListener>();
        var hud = Obj("HUD", 0, 0, 0, avatar);
        com.HPB = Obj("HPB", 0, 0, 0, hud).AddComponent<Text>();
        com.AmmoText = Obj("AmmoText", 0, 0, 0, hud).AddComponent<Text>();
        com.Gametext = Obj("Gametext", 0, 0, 0, hud).AddComponent<Text>();
        var bar = Obj("HealthSlider", 0, 0, 0, hud);
        // One Slider is shared by both scripts, so AvatarCom and AvatarSetup work on the same
        // health bar.
        com.healthbar = setup.heal = bar.AddComponent<Slider>();
        com.healthcolour = Obj("HealthFill", 0, 0, 0, bar).AddComponent<Image>();
        com.runicTimer = Obj("RunicTimer", 0, 0, 0, hud).AddComponent<TextMesh>();
        // The DeadLookAt point is 1 below and 1 ahead of the avatar.
        walk.deadlookat = Obj("DeadLookAt", 0, -1, 1, avatar).transform;
        // A trigger sphere of radius 2 around the avatar, with its own PhotonView, which
        // AvatarSetup holds as EngineeringSphere.
        var sphere = Obj("EngineeringSphere", 0, 0, 0, avatar);
        var reach = sphere.AddComponent<SphereCollider>();
        reach.isTrigger = true;
        reach.radius = 2;
        sphere.AddComponent<PhotonView>();
        sphere.AddComponent<canIgetsomebulletstonight>();
        setup.EngineeringSphere = sphere;
        Resources.Add("PhotonPrefabs/PlayerAvatar", avatar);

        // The order of this array is the order Menu later hands to Playerinfo.allroles.
        roles = new[] { "RailModel", "InfantryModel", "DroneModel", "HeroModel", "EngineerModel" }.Select(n => Obj(n)).ToArray();
        // MakeAsset takes the models out of the world list. They then get no Awake or Update, and
        // scene loads, which destroy only world objects, leave them alone.
        foreach (var model in roles) Engine.MakeAsset(model);
    }

    public static void Menu()
    {
        var settings = Obj("MultiplayerSettings").AddComponent<MultiplayerSettings>();
        // The --delay-start flag reaches the scripts only through this field.
        settings.delayStart = Host.DelayStart;
        // menuScene 0 and multiScene 1 match the indices at which Host.Boot registers the Menu and
        // Arena builders.
        settings.maxPlayers = 4;
        settings.menuScene = 0;
        settings.multiScene = 1;
        Obj("Playerinfo").AddComponent<Playerinfo>().allroles = roles;
        var room = Obj("Phoom");
        room.AddComponent<PhotonView>();
        room.AddComponent<Phoom>().startingTime = 5;

        var canvas = Obj("Canvas");
        var start = Obj("StartButton", 0, 0, 0, canvas);
        // Host.Click consults any ICanvasRaycastFilter on the clicked element before running its
        // action.
        start.AddComponent<IgnoreUiRaycastWhenInactive>();
        var cancel = Obj("CancelButton", 0, 0, 0, canvas);
        cancel.AddComponent<IgnoreUiRaycastWhenInactive>();
        // The cancel button starts inactive, so start is the only lobby button shown at first.
        cancel.SetActive(false);
        var lobby = Obj("Photonlobbr").AddComponent<Photonlobbr>();
        lobby.optionalstartbutton = start;
        lobby.optionalcancelbutton = cancel;
        // These keys are the names the host's click command accepts: start, cancel, role0 to
        // role4, channel and leave.
        Host.Clicks["start"] = (start, lobby.OnStatrclick);
        Host.Clicks["cancel"] = (cancel, lobby.OnCancel);
        var menu = Obj("MenuController").AddComponent<MenuController>();
        for (int i = 0; i < 5; i++)
        {
            // Each lambda needs its own copy of i. If every lambda captured i itself, they would
            // share one variable and all role buttons would select the final value, 5.
            int role = i;
            Host.Clicks["role" + i] = (Obj("Role" + i, 0, 0, 0, canvas), () => menu.OnSelectRole(role));
        }

        var chat = Obj("ChatPanel", 0, 0, 0, canvas);
        var gui = chat.AddComponent<ChatGui>();
        gui.CurrentChannelText = Obj("CurrentChannel", 0, 0, 0, chat).AddComponent<Text>();
        var button = Obj("ChannelButton", 0, 0, 0, chat);
        Obj("ChannelLabel", 0, 0, 0, button).AddComponent<Text>();
        var selector = button.AddComponent<ChannelSelector>();
        // Selects the general channel before any click.
        selector.SetChannel("general");
        // A click on the channel button reaches the selector as a blank PointerEventData.
        Host.Clicks["channel"] = (button, () => selector.OnPointerClick(new PointerEventData()));
        // The Description Text is a sibling under ChatPanel, not a child of the checker.
        Obj("AppIdChecker", 0, 0, 0, chat).AddComponent<ChatAppIdCheckerUI>().Description = Obj("Description", 0, 0, 0, chat).AddComponent<Text>();
    }

    public static void Arena()
    {
        var setup = Obj("gamesetup").AddComponent<gamesetup>();
        setup.teamnum = 1;
        // SPP holds the spawns at z = 0 and -1.5, and otherSPP those at z = -6 and -7.5, all on x
        // = 0.
        setup.SPP = new[] { Obj("Spawn1a").transform, Obj("Spawn1b", 0, 0, -1.5f).transform };
        setup.otherSPP = new[] { Obj("Spawn2a", 0, 0, -6).transform, Obj("Spawn2b", 0, 0, -7.5f).transform };
        // The single rail sits at x = -8, where the path named s below begins.
        setup.rails = new[] { Obj("Rail0", -8).transform };
        var path = Obj("RailPath").AddComponent<iTweenPath>();
        path.pathName = "s";
        path.nodes.Add(new Vector3(-8, 0, 0));
        path.nodes.Add(new Vector3(-8, 0, 12));
        // The zone is 11 deep around z = -3.5, so it reaches from z = -9 to z = 2 and spans 1
        // either side of x = 0. That covers all four spawn points.
        Trigger<ontriggerenter>(Obj("SpawnZone", 0, 0, -3.5f), 2, 4, 11);
        // A leave click runs gamesetup.DC.
        Host.Clicks["leave"] = (Obj("LeaveButton"), setup.DC);

        var home = Obj("Base", 0, 0, 14);
        home.AddComponent<PhotonView>();
        var besa = home.AddComponent<Base>();
        // Three plates at x = -1, 0 and 1, each a 1 by 1 by 0.5 trigger and each a child of Base.
        for (int x = -1; x <= 1; x++) Trigger<Baseplates>(Obj("Plate", x, 0.5f, 14, home), 1, 1, 0.5f);
        // The bar floats 3 above the base at z = 14, is scaled to 2 along z, and reaches its Base
        // through Besa.
        var bar = Obj("Basehealthbar", 0, 3, 14);
        bar.transform.localScale = new Vector3(1, 1, 2);
        bar.AddComponent<PhotonView>();
        bar.AddComponent<Basehealthbar>().Besa = besa;

        var runes = Obj("PowerRunes");
        runes.AddComponent<PhotonView>();
        var main = runes.AddComponent<powerunemain>();
        var targets = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // With x = 2i - 4, the runes a to e stand at x = -4, -2, 0, 2 and 4, which puts Runec
            // on the spawn line.
            targets[i] = Obj("Rune" + "abcde"[i], 2 * i - 4, 0.35f, 10, runes);
            targets[i].AddComponent<MeshRenderer>();
            targets[i].AddComponent<PhotonView>();
            Trigger<powerune>(targets[i], 1, 1, 1);
        }
        (main.a, main.b, main.c, main.d, main.e) = (targets[0], targets[1], targets[2], targets[3], targets[4]);

        Trigger<regen>(Obj("Regen", -4), 3, 4, 3);
        // Steps gets two marks: tops at the island top (4, 0, 6) and bots at the steps' own spot
        // (4, 0, 0).
        var steps = Trigger<uptheisland>(Obj("Steps", 4), 3, 4, 3);
        steps.tops = Obj("Tops", 4, 0, 6).transform;
        steps.bots = Obj("Bots", 4).transform;
        // The island top is a 2 by 4 by 2 trigger at the same point as tops.
        Trigger<topoftheisland>(Obj("IslandTop", 4, 0, 6), 2, 4, 2);

        // Its TextMesh is printed by the host's show command, which is how the timer's text can be
        // read.
        var clock = Obj("Grandtimer", 0, 5, 20);
        clock.AddComponent<PhotonView>();
        var cc = clock.AddComponent<TextMesh>();
        clock.AddComponent<Grandtimer>().cc = cc;
    }

    public static void Practice()
    {
        // The shooter's camera sits with it at height 1. It serves both as the Bullets source and
        // as Camdirect for the ball.
        var shooter = Obj("Shooter", 0, 1, 0);
        var cam = Obj("ShooterCamera", 0, 1, 0, shooter).AddComponent<Camera>();
        var bullets = shooter.AddComponent<Bullets>();
        (bullets.bulletsource, bullets.bulletspeed, bullets.attackspeed) = (cam, 20, 5);

        var car = Obj("Car", 10);
        var drive = car.AddComponent<controller>();
        drive.maxMotorTorque = 100;
        drive.maxSteeringAngle = 30;
        var wheels = new WheelInfo[4];
        string[] names = { "FL", "FR", "RL", "RR" };
        for (int i = 0; i < 4; i++)
        {
            // Even i gives the left side (x = 9) and odd i the right (x = 11), while i < 2 gives
            // the front (z = 1.5). So FL is at (9, 0, 1.5) and RR at (11, 0, -1.5).
            var wheel = Obj(names[i] + "_wheel", 10 + (i % 2 == 0 ? -1 : 1), 0, i < 2 ? 1.5f : -1.5f, car);
            // Only the front pair steers, with a value of 10; the rear wheels get 0.
            wheels[i] = new WheelInfo { wheel = wheel.AddComponent<WheelCollider>(), steering = i < 2 ? 10 : 0 };
            var pos = wheel.transform.position;
            // Each mesh is a root object rather than a child of the car. It starts at its wheel's
            // position and is pointed at that wheel through target1.
            Obj(names[i] + "_mesh", pos.x, pos.y, pos.z).AddComponent<wheels>().target1 = wheel.transform;
        }
        (drive.FL_wheel, drive.FR_wheel, drive.RL_wheel, drive.RR_wheel) = (wheels[0], wheels[1], wheels[2], wheels[3]);
        // The gimbal is aimed at the car with offset (0, 3, -6).
        var view = Obj("Gimbal").AddComponent<gimbal>();
        (view.target, view.offset) = (car.transform, new Vector3(0, 3, -6));

        var ball = Obj("Ball", -10);
        var push = ball.AddComponent<moving>();
        (push.rb, push.muti, push.Camdirect) = (ball.AddComponent<Rigidbody>(), 200, cam);
        var walker = Obj("Walker", 0, 0, -10);
        walker.AddComponent<CharacterController>();
        walker.AddComponent<SImplemove>();
        var spinner = Obj("Spinner", 5, 1, 5);
        spinner.AddComponent<spinbit>().move = 45;
        // Orbiter starts 3 to the side of Spinner and is given Spinner as torot.
        var orbit = Obj("Orbiter", 8, 1, 5).AddComponent<rotatearound>();
        (orbit.torot, orbit.speed, orbit.rotax) = (spinner, 90, 2);

        // The practice health bar's Slider and HPB Text are its own children.
        var health = Obj("Healthbar").AddComponent<Healthbar>();
        health.healthbar = Obj("HealthSlider", 0, 0, 0, health.gameObject).AddComponent<Slider>();
        health.HPB = Obj("HPB", 0, 0, 0, health.gameObject).AddComponent<Text>();
        Obj("ScoreHelper").AddComponent<ScoreHelper>();
        // A second camerafollow, aimed at the walker with offset (0, 2, -4).
        var follow = Obj("FollowCamera").AddComponent<camerafollow>();
        (follow.target, follow.offset) = (walker.transform, new Vector3(0, 2, -4));
    }
}
