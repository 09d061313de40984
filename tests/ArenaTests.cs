/*
 * Arena scenario tests on the Play fixture. Each test starts the arena with Arena, given a role
 * number, and uses the avatar it returns. It feeds scripted input steps to Run, then checks
 * components found in the scene, avatar fields, on-screen texts and the Log. A test makes this
 * client stop being master by adding a second Player to PhotonNetwork.CurrentRoom.Players, and
 * removing that Player makes it master again, so master-only paths are checked both ways.
 */
using Photon.Pun;
using UnityEngine;
using Xunit;

public class ArenaTests : Play
{
    [Fact]
    public void ShotsCostTheBaseAndItsEndReachesEveryAvatarOnce()
    {
        var me = Arena(2);
        var other = Other(3, 0);
        var home = Find<Base>("Base");
        Run("wait 1", "Space", "wait 1");
        Assert.Equal(1990, home.basehealth);
        // A client that isn't master leaves the hit to the master, who tells the others.
        var ann = new Photon.Realtime.Player { NickName = "Ann" };
        PhotonNetwork.CurrentRoom.Players.Add(ann);
        Run("Space", "wait 1");
        Assert.Equal(1990, home.basehealth);
        PhotonNetwork.CurrentRoom.Players.Remove(ann);
        // With 10 left, the next shot from the master must take the base to exactly 0, put the end
        // text on both avatars and log "Well done" once, not once per avatar.
        home.basehealth = 10;
        Run("Space", "wait 1");
        Assert.Equal(0, home.basehealth);
        Assert.All(new[] { me, other }, a => Assert.Equal("GG guys, someone killed a base.", a.Gametext.text));
        Assert.Equal(1, Count("Well done"));
    }

    [Fact]
    public void BaseBarShrinksAtEachThreshold()
    {
        Arena(1);
        var home = Find<Base>("Base");
        var bar = Find("Basehealthbar").transform;
        // Each pair sits on one side of a cut point. At 1500 the bar keeps its full length of 2
        // and one point lower it is 1.5; 999 gives 1, 499 gives 0.5 and a negative health gives 0,
        // each compared to three decimals.
        foreach (var (health, z) in new[] { (1500, 2f), (1499, 1.5f), (999, 1f), (499, 0.5f), (-1, 0f) })
        {
            home.basehealth = health;
            Run("x2");
            Assert.Equal(z, bar.localScale.z, 3);
        }
    }

    [Fact]
    public void RuneBonusGivesTeamTwoDoubleDamageForFiveSeconds()
    {
        var me = Arena(2);
        Run("wait 1", "Space", "wait 1");
        Assert.Equal(Color.red, Find<MeshRenderer>("Runec").material.color);
        Assert.Equal(Color.white, Find<MeshRenderer>("Runea").material.color);
        // A second network player spawned after the local one; its avatar must land on team 2, the
        // team that the rune bonus goes to.
        var second = PhotonNetwork.Instantiate("PhotonPrefabs/PhotonNetworkPlayer", Vector3.zero, Quaternion.identity, 0).GetComponent<PhotonPlayer>();
        Run("x3");
        var ally = second.myAvatar.GetComponent<AvatarCom>();
        Assert.Equal(2, ally.Team);
        // After "N x3", only the team-2 ally has double damage and Runea is red; both revert once
        // a little over five seconds have passed.
        Run("N x3");
        Assert.Equal(1, Count("Nice"));
        Assert.True(ally.doubledamage);
        Assert.False(me.doubledamage);
        Assert.Equal(Color.red, Find<MeshRenderer>("Runea").material.color);
        Run("wait 5.1");
        Assert.False(ally.doubledamage);
        Assert.Equal(Color.white, Find<MeshRenderer>("Runea").material.color);
    }

    [Fact]
    public void RuneHitTwiceCountsOnce()
    {
        Arena(2);
        // The two shots straight ahead strike the same rune. "Nice" must still be missing before
        // each of the four aimed shots and appear after the last, so the repeat hit adds nothing.
        Run("wait 1", "Space", "wait 0.3", "Space");
        float yaw = 0;
        foreach (float x in new[] { -4f, -2f, 2f, 4f })
        {
            Assert.DoesNotContain("Nice", Log);
            // The yaw in degrees toward a point x across and 10 ahead; x = -4 gives about -21.8.
            // The mouse amount is half the change from the last aim, so -10.9 for the first turn.
            float aim = (float)(System.Math.Atan2(x, 10) * 180 / System.Math.PI);
            Run($"MouseX={(aim - yaw) / 2}", "wait 0.3", "Space", "wait 1");
            yaw = aim;
        }
        Assert.Contains("Nice", Log);
    }

    [Fact]
    public void RuneHitsReachTheCountFromTheMasterOnly()
    {
        Arena(2);
        PhotonNetwork.CurrentRoom.Players.Add(new Photon.Realtime.Player { NickName = "Ann" });
        // Five direct UpdateScore calls while Ann keeps this client from being master must log no
        // "Nice".
        for (int i = 0; i < 5; i++) Find<powerunemain>("PowerRunes").UpdateScore();
        Run("");
        Assert.DoesNotContain("Nice", Log);
    }

    [Fact]
    public void RegenHealsToMaxRestocksOnceAndStopsOnLeaving()
    {
        var me = Arena(1);
        Run("V x5", "A x60", "wait 3");
        Assert.Equal(200, me.currentHealth);
        int ammo = me.SetupAmmo;
        // Two O presses in one visit restock 150 only once. After leaving (the prompt becomes a
        // single space), 50 damage is not healed back. Coming back allows another 150.
        Run("O", "wait 1.1", "O", "wait 1.1");
        Assert.Equal(ammo + 150, me.SetupAmmo);
        Run("D x40");
        Assert.Equal(" ", me.runicTimer.text);
        me.takeDamage(50);
        Run("wait 1");
        Assert.Equal(150, me.currentHealth);
        Run("A x40", "O", "wait 1.1");
        Assert.Equal(ammo + 300, me.SetupAmmo);
    }

    [Theory]
    [InlineData(4, 6)]
    [InlineData(1, 0)]
    public void StepsLiftOnlyTheEngineer(int role, float z)
    {
        var me = Arena(role);
        float start = me.transform.position.z;
        // The engineer ends near z = 6; any other role stays at its start and keeps near true.
        Run("D x60", "U", "x2");
        Assert.Equal(role == 4 ? z : start, me.transform.position.z, 1);
        Assert.Equal(role != 4, me.near);
    }

    [Fact]
    public void IslandTopPromptsAndStocksLargeBullets()
    {
        var me = Arena(1);
        // The W count is 25 per unit left to z = 6; for example, from z = 2 it is 100.
        Run("D x100", $"W x{(int)((6 - me.transform.position.z) * 25)}");
        Assert.Equal("\n Press U to get large bullets.", me.runicTimer.text);
        Run("U", "");
        Assert.Equal(50, me.SetupAmmo);
        Run("S x50");
        Assert.Equal("", me.runicTimer.text);
    }

    [Fact]
    public void EngineerSphereSuppliesAnAvatarThatEnters()
    {
        var engineer = Arena(4);
        engineer.Gametext.text = "";
        Playerinfo.PI.role = 1;
        var friend = PhotonNetwork.Instantiate("PhotonPrefabs/PlayerAvatar", engineer.transform.position + new Vector3(0, 0, 5), Quaternion.identity, 0);
        // Five units ahead, the friend is outside the sphere and no prompt shows. At 1.5 units the
        // prompt reads "Engineer?", and U brings its ammo to 105.
        Run("x2");
        Assert.Equal("", engineer.Gametext.text);
        friend.transform.position = engineer.transform.position + new Vector3(0, 0, 1.5f);
        Run("");
        Assert.Equal("Engineer?", engineer.Gametext.text);
        Run("U");
        Assert.Equal(105, friend.GetComponent<AvatarCom>().SetupAmmo);
    }

    [Fact]
    public void MatchClockCountsFiveThenThreeThenSevenMinutes()
    {
        Arena(1);
        var clock = Find<TextMesh>("Grandtimer");
        Assert.Equal(Color.red, clock.color);
        // The opening count lasts 5 seconds in red, then the clock reads 180 in white, and 420
        // after those 180 seconds.
        Run("wait 5");
        Assert.Equal("180", clock.text);
        Assert.Equal(Color.white, clock.color);
        Run("wait 180");
        Assert.Equal("420", clock.text);
    }

    [Fact]
    public void MasterLogsOnlyNetworkedObjectsEnteringTheSpawnZone()
    {
        Arena(1);
        Assert.Equal(1, Count("Yeet"));
        // Firing makes a 17mm clone, but the "Yeet" count must stay at the one logged during
        // setup.
        Run("V", "wait 1", "Mouse0", "wait 0.5");
        Assert.Contains(Engine.Objects, g => g.name == "17mm(Clone)");
        Assert.Equal(1, Count("Yeet"));
    }
}
