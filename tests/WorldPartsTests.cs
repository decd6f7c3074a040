/*
 * Plays level 2, or level 1 for the coin, and checks the scene's parts. These are traffic, the
 * detector, the death zone, waypoints, the rotation reset, the coin's spin, spline decorations,
 * the path and camera demos, and recursive child lookup. The bus is placed with World.DriveTo and
 * keys are held with EngineHost.Hold.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The world parts' jobs (W1-W10), in a level scene.</summary>
public class WorldPartsTests
{
    public WorldPartsTests() { World.Start(); }

    /// <summary>
    /// Returns the AICar on a named traffic object.
    /// </summary>
    static AICar Traffic(string name) { return World.Find(name).GetComponent<AICar>(); }

    [Fact]
    public void W1_TrafficPausesForTheBusAndResumesASecondAfter()
    {
        World.Play(2);
        AICar car = Traffic("TrafficBus1");
        // The mesh and material come from index 0 of their arrays, and the wheels turn within half
        // a second.
        Assert.Same(car.VehicleMeshes[0], car.VehicleMesh.mesh);
        Assert.Same(car.VehicleMaterials[0], car.VehicleMeshRenderer.material);
        Quaternion wheel = car.Wheels[0].localRotation;
        World.Run(0.5f);
        Assert.NotEqual(wheel.x, car.Wheels[0].localRotation.x);
        // The bus 4 units above the car stops it for at least two seconds. After the bus leaves,
        // the car stays put for 0.9 s and is moving by 1.1 s.
        World.DriveTo(car.transform.position + new Vector3(0, 4, 0));
        Vector3 stopped = car.transform.position;
        World.Run(2);
        Assert.Equal(stopped, car.transform.position);
        World.DriveTo(Vector3.zero);
        World.Run(0.9f);
        Assert.Equal(stopped, car.transform.position);
        World.Run(0.2f);
        Assert.NotEqual(stopped, car.transform.position);
    }

    [Fact]
    public void W2_TheDetectorSwitchesTrafficOnAndOff()
    {
        World.Play(2);
        GameObject detector = World.Bus.transform.Find("AIDetector").gameObject;
        // The detector sphere on the bus has a radius above 100. Out of range the car's audio and
        // body are off, and in range they are on.
        Assert.True(detector.GetComponent<SphereCollider>().radius > 100);
        AICar car = Traffic("TrafficBus1");
        Assert.True(car.AudSrc.enabled && car.Body.gameObject.activeSelf);
        World.DriveTo(new Vector3(0, 0, -500));
        Assert.False(car.AudSrc.enabled || car.Body.gameObject.activeSelf);
        World.DriveTo(car.transform.position);
        Assert.True(car.AudSrc.enabled && car.Body.gameObject.activeSelf);
        World.DriveTo(Vector3.zero);
        // CurrentSignal is private, so reflection reads the list to check that it holds both
        // signal objects.
        var signals = (List<GameObject>)typeof(AIDetector).GetField("CurrentSignal", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(detector.GetComponent<AIDetector>());
        Assert.Contains(World.Find("RedSignal"), signals);
        Assert.Contains(World.Find("GreenSignal"), signals);
    }

    [Fact]
    public void W3_AWheelInADeathZoneEmptiesTheDamageBar()
    {
        GameplayManager game = World.Play(2);
        // A wheel at x = -31 is in the death zone, so the bar drops to 0 and CollidedObject is
        // that zone.
        World.DriveTo(new Vector3(-31, 0, 0));
        Assert.Equal(0, game.DamageBar.fillAmount);
        Assert.Same(World.Find("DeathZone"), game.CollidedObject);
    }

    [Fact]
    public void W4_WaypointsChainAndMoveOnWithinSixUnits()
    {
        World.Play(2);
        Waypoint first = World.Find("Waypoint1").GetComponent<Waypoint>();
        Assert.Same(first, Waypoint.start);
        Assert.Equal(new Vector3(1, 0, 0), first.transform.forward);
        // Waypoint1 is the chain start and faces +x. A point at x = 5 is within six units and gets
        // the next waypoint's position, while at x = 7 the target stays on this waypoint.
        Assert.Equal(first.next.transform.position, first.CalculateTargetPosition(new Vector3(5, 0, 0)));
        Assert.Equal(first.transform.position, first.CalculateTargetPosition(new Vector3(7, 0, 0)));
    }

    [Fact]
    public void W5_RotationAIZeroesTheRotationsZEveryFiveSeconds()
    {
        World.Play(2);
        AICar car = Traffic("TrafficBus1");
        // With the tween paused, a tilted z stays 0.5 at 4.5 s and is zeroed at 5 s.
        car.SM.Pause();
        car.transform.rotation = new Quaternion(0, 0, 0.5f, 0.866f);
        World.Run(4.5f);
        Assert.Equal(0.5f, car.transform.rotation.z);
        World.Run(0.5f);
        Assert.Equal(0, car.transform.rotation.z);
    }

    [Fact]
    public void W6_TheCoinTurnsAboutItsXAxisWithoutEnd()
    {
        World.Play(1);
        Transform coin = World.Find("Coin(Clone)").transform;
        Vector3 start = coin.forward;
        // The coin makes half a turn about x every 0.5 s, so its facing is reversed, restored and
        // reversed again while its x axis stays put.
        World.Run(0.5f);
        Assert.InRange(Vector3.Dot(start, coin.forward), -1f, -0.95f);
        Assert.Equal(new Vector3(1, 0, 0), coin.rotation * new Vector3(1, 0, 0));
        World.Run(0.5f);
        Assert.InRange(Vector3.Dot(start, coin.forward), 0.95f, 1f);
        World.Run(0.5f);
        Assert.InRange(Vector3.Dot(start, coin.forward), -1f, -0.95f);
    }

    [Fact]
    public void W7_DecorationsLieEvenlyAlongTheSpline()
    {
        World.Play(2);
        Transform spline = World.Find("BezierSpline").transform;
        // Four children lie along the spline, with the first lamp at (0, 0, -40) facing +x and the
        // last child at the origin.
        Assert.Equal(4, spline.childCount);
        Assert.Equal(new Vector3(0, 0, -40), spline.Find("StreetLamp(Clone)").position);
        Assert.Equal(new Vector3(1, 0, 0), spline.Find("StreetLamp(Clone)").forward);
        Transform last = null;
        foreach (Transform item in spline) last = item;
        Assert.Equal(new Vector3(0, 0, 0), last.position);
    }

    [Fact]
    public void W8_ArrowKeysScrubThePathAndSetTheAnimatorSpeed()
    {
        World.Play(2);
        GameObject walker = World.Find("PathInputDemo");
        // Holding right for 1 s moves the walker 5 along z and sets Speed to 5. Speed drops to 0
        // once the key is released, and 0.5 s of left takes the walker back to 2.5.
        EngineHost.Hold("right", 1);
        Assert.Equal(5, walker.transform.position.z, 1);
        Assert.Equal(5, walker.GetComponent<Animator>().GetFloat("Speed"));
        World.Run(0.02f);
        Assert.Equal(0, walker.GetComponent<Animator>().GetFloat("Speed"));
        EngineHost.Hold("left", 0.5f);
        Assert.Equal(2.5f, walker.transform.position.z, 1);
    }

    [Fact]
    public void W9_TheCameraPathWaitsForTheUpArrowAndShowsInformation()
    {
        World.Play(2);
        GameObject camera = World.Find("CameraInputDemo");
        // The welcome label is drawn until ShowInformation replaces it. Holding up draws nothing
        // and moves the camera.
        Assert.Contains("label Welcome to this customized input example", EngineHost.Drawn);
        camera.GetComponent<CameraInputDemo>().ShowInformation("Bus depot ahead");
        World.Run(0.02f);
        Assert.Contains("label Bus depot ahead", EngineHost.Drawn);
        Vector3 start = camera.transform.position;
        EngineHost.Hold("up", 1);
        Assert.Empty(EngineHost.Drawn);
        Assert.NotEqual(start, camera.transform.position);
    }

    [Fact]
    public void W10_FindChildByRecursiveSearchesEveryDepth()
    {
        Transform canvas = World.Find("Main_Canvas").transform;
        // Finds Bus1 below the canvas at any depth and returns null for a name that is not there.
        Assert.Same(World.Menu.Bus[1].transform, canvas.FindChildByRecursive("Bus1"));
        Assert.Null(canvas.FindChildByRecursive("Bus9"));
    }
}
