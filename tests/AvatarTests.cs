/*
 * Drives the arena avatar through the shared Play host and checks its ammo, shots, damage, death
 * and revival, movement, camera and HUD prompts. Each test calls Arena with a role index to get
 * the local AvatarCom, feeds input lines through Run, then reads the avatar's fields and on-screen
 * texts. MenuTests pairs the indices with roles: 0 rail, 1 infantry, 2 drone, 3 hero, 4 engineer.
 * Other spawns a second avatar owned by another player, for tests where a hit or a call must tell
 * the two apart.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class AvatarTests : Play
{
    [Fact]
    public void DroneLandsInArenaWithFullAmmoAndFiresOnSpace()
    {
        var me = Arena(2);
        Assert.Equal("500", me.AmmoText.text);
        Run("wait 1", "Space", "");
        Assert.Equal("499", me.AmmoText.text);
        // A small bullet from the drone carries 10 damage, while the hero's large bullet below
        // carries 100.
        Assert.Equal(10, Find<bulletinfo>("17mm(Clone)").AD);
    }

    [Fact]
    public void HeroFiresLargeBulletsAtTheAttackRate()
    {
        var me = Arena(3);
        Run("V", "wait 1");
        // V stocks 150 rounds, and health drops from the hero's 300 to 290, so stocking costs this
        // avatar health.
        Assert.Equal(150, me.SetupAmmo);
        Assert.Equal(290, me.currentHealth);
        Run("Mouse0 x50");
        // Holding fire over the whole input run yields only 5 or 6 shots, so the attack rate sets
        // the count, not the number of inputs.
        Assert.InRange(150 - me.SetupAmmo, 5, 6);
        Assert.Equal(me.SetupAmmo.ToString(), me.AmmoText.text);
        Assert.Equal(100, Find<bulletinfo>("42mm(Clone)").AD);
        // With doubledamage set, the next large bullet carries 200, twice the 100 checked above.
        me.doubledamage = true;
        Run("wait 2", "Mouse0", "");
        Assert.Equal(200, Find<bulletinfo>("42mm(Clone)").AD);
    }

    [Theory]
    [InlineData(1, "")]
    [InlineData(4, "V")]
    public void NoShotWithoutAmmoNorFromTheEngineer(int role, string stock)
    {
        var me = Arena(role);
        Run("wait 1", stock, "");
        int ammo = me.SetupAmmo;
        Run("Mouse0 x30", "Space x30");
        Assert.Equal(ammo, me.SetupAmmo);
        Assert.DoesNotContain(Engine.Objects, g => g.name.EndsWith("mm(Clone)"));
    }

    [Fact]
    public void LargeBulletHittingMyAvatarTakesItsDamage()
    {
        var me = Arena(1);
        // Places the other avatar 6 units ahead and turns it 180 degrees, so its shot travels back
        // toward the local avatar.
        var hero = Other(me.transform.position.x, me.transform.position.z + 6, 180);
        Run("wait 1");
        hero.GetComponent<PhotonView>().RPC("ShootLarge", RpcTarget.All);
        Run("wait 0.5");
        // Infantry's 200 minus the large bullet's 100 leaves 100, and the field, the text and the
        // slider all agree.
        Assert.Equal(100, me.currentHealth);
        Assert.Equal("100", me.HPB.text);
        Assert.Equal(100, me.healthbar.value);
    }

    [Fact]
    public void SlowBulletDoesNoDamage()
    {
        var me = Arena(1);
        var bullet = Object.Instantiate((GameObject)Resources.Load("17mm"), me.transform.position + new Vector3(0, 0.35f, 1.5f), Quaternion.identity);
        // Moving at only 3.9 units per second toward the avatar, the bullet leaves health at
        // infantry's full 200.
        bullet.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -3.9f);
        Run("x30");
        Assert.Equal(200, me.currentHealth);
    }

    [Fact]
    public void DeadAvatarRevivesAfterFiveSecondsAndWalks()
    {
        var me = Arena(1);
        Run("V x20");
        // Repeated V drains health until the avatar is marked dead, which also unlocks the cursor.
        Assert.True(me.ded);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        float z = me.transform.position.z;
        Run("W x25");
        // While dead, W does not move the avatar at all.
        Assert.Equal(z, me.transform.position.z);
        Run("wait 4.6");
        // After the further 4.6 s wait, health is back to the full 200, and W then carries the
        // avatar more than 1.5 units forward.
        Assert.Equal(200, me.currentHealth);
        Run("W x50");
        Assert.True(me.transform.position.z > z + 1.5f);
    }

    [Fact]
    public void WalksRunsAndJumps()
    {
        var me = Arena(1);
        float z = me.transform.position.z;
        Run("W x50");
        // Walking gives about 2 units of z and running with shift gives a further 4 over the same
        // input; the checks are to one decimal place.
        Assert.Equal(z + 2, me.transform.position.z, 1);
        Run("W LeftShift x50");
        Assert.Equal(z + 6, me.transform.position.z, 1);
        // LeftControl with Space lifts the avatar above 0.3, and two seconds later it is back on
        // the ground at exactly 0.
        Run("LeftControl Space", "x5");
        Assert.True(me.transform.position.y > 0.3f);
        Run("wait 2");
        Assert.Equal(0, me.transform.position.y);
    }

    [Fact]
    public void DroneFlies()
    {
        var me = Arena(2);
        Run("D x50");
        Assert.Equal(3, me.transform.position.x, 1);
    }

    [Fact]
    public void RailAvatarRidesThePath()
    {
        var me = Arena(0);
        Run("D x100");
        var p = me.transform.position;
        // The rail avatar stays on x = -8 and moves only along z, within 1 to 12; A takes it back
        // toward lower z.
        Assert.Equal(-8, p.x);
        Assert.InRange(p.z, 1, 12);
        Run("A x100");
        Assert.True(me.transform.position.z < p.z);
    }

    [Fact]
    public void CameraTurnsWithTheMouseAndGivesTheTopView()
    {
        var me = Arena(1);
        Run("MouseX=45");
        // A mouse X of 45 turns the avatar to 90 degrees of yaw, twice the input.
        Assert.Equal(90, me.transform.eulerAngles.y, 1);
        // Setting the icon flag switches to the top view: the transform then reads height 12 with
        // a pitch of 90, looking straight down.
        me.GetComponent<camerafollow>().icon = true;
        Run("");
        Assert.Equal(12, me.transform.position.y);
        Assert.Equal(90, me.transform.eulerAngles.x, 1);

        // Scene 2 has a free FollowCamera: W moves it to z = -8, and a mouse X of 10 yaws it to
        // 20, the same doubling as above.
        Boot(2);
        var free = Find("FollowCamera").transform;
        Run("W x50", "MouseX=10");
        Assert.Equal(-8, free.position.z, 1);
        Assert.Equal(20, free.eulerAngles.y, 1);
    }

    [Fact]
    public void PromptsNearTheStepsAndTheRegen()
    {
        var me = Arena(4);
        Run("D x60");
        // Moving right lands the engineer near the steps, which gives the U prompt; moving left
        // lands infantry near the regen, which gives the O prompt. Both prompts appear in
        // runicTimer.
        Assert.Equal("\n Press U to go up the steps", me.runicTimer.text);
        me = Arena(1);
        Run("A x60");
        Assert.Equal("\n Press O to stock some ammo", me.runicTimer.text);
    }

    [Fact]
    public void RunicTimerCountsDownThenBlinks()
    {
        var me = Arena(1);
        // TimeMebihct starts the countdown: after 2 s it shows 3.0, after 5.1 s it shows 0.0, and
        // one second later the text colour has alpha 0.
        me.TimeMebihct();
        Run("wait 2");
        Assert.Equal("\n3.0", me.runicTimer.text);
        Run("wait 3.1");
        Assert.Equal("\n0.0", me.runicTimer.text);
        Run("wait 1");
        Assert.Equal(new Color(255, 255, 255, 0), me.runicTimer.color);
    }

    [Fact]
    public void CursorLocksAndEscapeFreesIt()
    {
        Arena(1);
        // Entering the arena locks the cursor; Escape frees it, and a left click locks it again.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Run("Escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Run("Mouse0");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void AmmoAndDamageCallsChangeOnlyMyAvatar()
    {
        var me = Arena(1);
        var other = Other(3, 3);
        Run("");
        foreach (var avatar in new[] { me, other })
        {
            avatar.stockAmmo(150);
            avatar.giveAmmo(50);
            avatar.takeDamage(30);
        }
        // Only the local avatar changes. Stocking 150 and then giving 50 leaves 100 rounds, and 30
        // damage leaves 170 of 200. The other avatar ends at 0 rounds and 100 health despite the
        // same calls.
        Assert.Equal((100, 170.0), (me.SetupAmmo, me.currentHealth));
        Assert.Equal((0, 100.0), (other.SetupAmmo, other.currentHealth));
    }
}
