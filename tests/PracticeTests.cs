/*
 * Exercises the practice scene loaded by Boot(2): firing from the camera, the car's wheel torques
 * and steering, the wheel meshes and the gimbal, the rolling ball, the simple walker, the spinner
 * and orbiter, a health bar that disconnects, and the score property. Each test sends input lines
 * and then reads components of named scene objects.
 */
using Photon.Pun;
using UnityEngine;
using Xunit;

public class PracticeTests : Play
{
    [Fact]
    public void MouseFiresSmallAndFFiresLargeFromTheCamera()
    {
        Boot(2);
        Run("wait 0.2", "Mouse0");
        // A left click fires a small bullet moving at 20 along z, and F fires a large one.
        Assert.Equal(20, Find<Rigidbody>("17mm(Clone)").velocity.z, 3);
        Run("wait 0.3", "F");
        Assert.NotNull(Find("42mm(Clone)"));
    }

    [Fact]
    public void RobotDriveSetsTheWheelTorques()
    {
        Boot(2);
        var car = Find<controller>("Car");
        WheelInfo[] wheels = { car.FL_wheel, car.FR_wheel, car.RL_wheel, car.RR_wheel };
        Run("W D");
        // The wheels are ordered FL, FR, RL, RR. W with D gives 200 to FL and RR and 0 to the
        // others, while Q drives the left pair at -100 and the right pair at 100.
        Assert.Equal(new[] { 200f, 0, 0, 200 }, System.Array.ConvertAll(wheels, w => w.wheel.motorTorque));
        Run("Q");
        Assert.Equal(new[] { -100f, 100, -100, 100 }, System.Array.ConvertAll(wheels, w => w.wheel.motorTorque));
        Run("J MouseX=10");
        // J with a mouse X of 10 yaws the car to 20 degrees and steers the front-left wheel to 10.
        Assert.Equal(20, car.transform.eulerAngles.y, 1);
        Assert.Equal(10, car.FL_wheel.wheel.steerAngle);
    }

    [Fact]
    public void WheelFollowsItsTargetAndGimbalLooksAround()
    {
        Boot(2);
        var mesh = Find("FL_mesh").transform;
        var wheel = Find("FL_wheel").transform;
        var start = wheel.position;
        Run("J MouseX=45");
        // The wheel moves while its mesh keeps the same x and z, and the gimbal sits at z -6 and
        // turns to 90 with a mouse X of 45.
        Assert.NotEqual(start.z, wheel.position.z, 1);
        Assert.Equal(wheel.position.x, mesh.position.x, 3);
        Assert.Equal(wheel.position.z, mesh.position.z, 3);
        var gimbal = Find("Gimbal").transform;
        Assert.Equal(-6, gimbal.position.z, 3);
        Assert.Equal(90, gimbal.eulerAngles.y, 1);
    }

    [Fact]
    public void BallRollsWithTheCameraAndJumps()
    {
        Boot(2);
        var ball = Find("Ball").transform;
        Run("W x25");
        Assert.True(ball.position.z > 0.1f);
        Run("Space", "x3");
        Assert.True(ball.position.y > 0);
    }

    [Fact]
    public void SimpleWalkerWalksSpeedsUpAndJumps()
    {
        Boot(2);
        var walker = Find<SImplemove>("Walker");
        Run("W x50");
        // Walking reaches z -4. Holding shift raises movespeed from 6 to 6.6, ten percent more,
        // and the next frame without shift returns it to 6.
        Assert.Equal(-4, walker.transform.position.z, 1);
        Run("LeftShift x50");
        Assert.Equal(6.6f, walker.movespeed, 3);
        Run("");
        Assert.Equal(6f, walker.movespeed, 3);
        Run("Space", "x3");
        Assert.True(walker.transform.position.y > 0);
    }

    [Fact]
    public void SpinnerSpinsAndOrbiterCirclesIt()
    {
        Boot(2);
        Run("x50");
        // After the x50 run, the spinner reads 45 degrees of pitch and the orbiter sits at (5, 8).
        Assert.Equal(45, Find("Spinner").transform.eulerAngles.x, 1);
        var orbiter = Find("Orbiter").transform.position;
        Assert.Equal((5, 8), (System.Math.Round(orbiter.x, 2), System.Math.Round(orbiter.z, 2)));
    }

    [Fact]
    public void HealthbarDropsAndDisconnectsBelowZero()
    {
        Boot(2);
        PhotonNetwork.ConnectUsingSettings();
        var bar = Find<Healthbar>("Healthbar");
        Run("Space", "");
        // Space costs 10, leaving 90. Oof(85) leaves 5 and the client stays connected, and the
        // next Space takes health to -5, below zero, which disconnects.
        Assert.Equal(90, bar.healthbar.value);
        bar.Oof(85);
        Run("");
        Assert.True(PhotonNetwork.IsConnected);
        Run("Space", "");
        Assert.False(PhotonNetwork.IsConnected);
    }

    [Fact]
    public void ChangedScoreReachesTheLocalPlayer()
    {
        Boot(2);
        // Setting Score on the helper shows up as the local player's score custom property after
        // one frame.
        Find<ScoreHelper>("ScoreHelper").Score = 7;
        Run("");
        Assert.Equal(7, PhotonNetwork.LocalPlayer.CustomProperties["score"]);
    }
}
