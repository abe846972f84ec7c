// The props and effects that dress a level and the bike, each run from its scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class PropsTests
{
    static string Play(string commands = "")
    {
        Host.Setup();
        return Host.Run("scene ingame\nwait 0.2\n" + commands);
    }

    /// <summary>
    /// Get expects the named object to exist; a null from Host.Find ends in a
    /// NullReferenceException.
    /// </summary>
    static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }
    /// <summary>
    /// A door or group counts as open when its UITween's isShow flag is set.
    /// </summary>
    static bool Shown(string group) { return Get<UITween>(group).isShow; }
    static Rigidbody Bike { get { return CarParkGameRule.single.userCar.GetComponent<Rigidbody>(); } }

    [Fact]
    public void DoorsOpenForTheBikeAndSlowIt()
    {
        // Two bike colliders enter the gate trigger and one enters the side trigger. Both doors
        // open, and the bike, which was driving beforehand, is down to speed 2.
        Play("axis Vertical 1\nwait 2\nenter DoorTrigger BodyCollider\nenter DoorTrigger FrontCollider\nenter DoorTrigger2 BodyCollider");
        Assert.True(Shown("GateDoor"));
        Assert.True(Shown("SideDoor"));
        Assert.Equal(2, Bike.velocity.magnitude, 3);
        // A door closes when the bike's last collider leaves it.
        Host.Run("exit DoorTrigger BodyCollider");
        Assert.True(Shown("GateDoor"));
        // With both colliders gone the gate shuts. The station door and OutDoor stay up while
        // either collider is still inside.
        Host.Run("exit DoorTrigger FrontCollider\nenter StationDoorTrigger BodyCollider\nenter StationDoorTrigger PlayerCollider");
        Assert.False(Shown("GateDoor"));
        Assert.True(Shown("StationDoor"));
        Host.Run("exit StationDoorTrigger BodyCollider");
        Assert.True(Shown("StationDoor") && Host.Find("OutDoor").activeSelf);
        Host.Run("exit StationDoorTrigger PlayerCollider");
        Assert.False(Shown("StationDoor"));
        Assert.False(Host.Find("OutDoor").activeSelf);
        // The bike's other collider has no "car" parent: the door stays shut.
        Host.Run("enter DoorTrigger PlayerCollider");
        Assert.False(Shown("GateDoor"));
        // The door's colour loops through three dimmed colours, 0.3 s each.
        Material door = Get<Renderer>("ColorDoor").material;
        Color a = door.color;
        // 0.9 s is three steps of 0.3 s, one full loop, so the starting colour is back. Colours
        // are compared as text, so float differences finer than the printed digits do not count.
        Host.Run("wait 0.9");
        Assert.Equal(a.ToString(), door.color.ToString());
        Assert.True(a.r <= 0.5f && a.g <= 0.5f && a.b <= 0.5f);
        Host.Run("wait 0.3");
        Assert.NotEqual(a.ToString(), door.color.ToString());
    }

    [Fact]
    public void PeopleDanceWalkAndKeepTheirSkin()
    {
        Play();
        DancePeople dancer = Get<DancePeople>("DancePeople");
        Assert.Equal("dance", dancer.GetComponent<Animator>().state);
        // The dancer is sent along its own walk points. After 8 s, both it and the walking person
        // are inactive.
        dancer.WalkToTarget(dancer.walkPoints);
        // The level's walking person walks its points from the start, and goes past the last one.
        GameObject walking = Host.Find("WalkingPeople");
        Host.Run("wait 2");
        Assert.True(dancer.gameObject.activeSelf && walking.activeSelf);
        Host.Run("wait 6");
        Assert.False(dancer.gameObject.activeSelf || walking.activeSelf);
        // Height is dropped from the walker's position, so only its ground spot is compared with
        // the dancer's third point.
        Assert.InRange(Vector3.Distance(new Vector3(walking.transform.position.x, 0, walking.transform.position.z), dancer.walkPoints[2].position), 0, 0.3f);
        Assert.Equal("UphillWalk", dancer.GetComponent<Animator>().state);

        RandomPeople people = Get<RandomPeople>("RandomPeople");
        Texture skin = people.mat.mainTexture;
        // The shared skin is the texture at the level's sknIndex. A fresh copy of the object puts
        // it back after it is cleared.
        Assert.Same(people.sps[CarParkGameRule.single.sknIndex], skin);
        people.mat.mainTexture = null;
        Object.Instantiate(people.gameObject);
        Host.Run("wait 0.1");
        Assert.Same(skin, people.mat.mainTexture);
    }

    [Fact]
    public void RandomSkinReplacesItsPreviousRoll()
    {
        Play();
        RandomSkin skin = Get<RandomSkin>(CarParkGameRule.single.userCar.name);
        Renderer wheel = Get<Renderer>("RearWheel");
        for (int i = 0; i < 5; i++)
        {
            // Five rolls in a row each leave the new material in slot 0 and keep Tyre in slot 1,
            // so a roll replaces the previous one rather than adding a slot.
            Host.Run("click " + skin.name + " RandomSkip");
            Assert.Same(skin.randomMaterial, wheel.sharedMaterials[0]);
            Assert.Contains(skin.randomMaterial, skin.targetMaterialList);
            Assert.Equal("Tyre", wheel.sharedMaterials[1].name);
        }
        skin.targetRendererList.Clear();
        skin.GetRendererList();
        Assert.Equal(2, skin.targetRendererList.Count);
    }

    [Fact]
    public void WheelDustFollowsSpeedAndMapSkin()
    {
        Play();
        MotorWheelDust dust = Get<MotorWheelDust>("WheelDust");
        ParticleSystem ps = Get<ParticleSystem>("Dust");
        Assert.False(ps.isPlaying);
        // At rest the dust is off and tinted with the first map colour. Setting nowScene to Map2
        // below switches the tint to the second colour.
        Assert.Equal(dust.color[0], dust.particleMaterial.GetColor("_TintColor"));
        Host.Run("axis Vertical 1\nwait 2");
        Assert.True(ps.isPlaying);
        Assert.True(ps.emissionRate > dust.minEmissionRate);
        // A negative local z means the dust sits behind the rear wheel collider.
        Assert.True(CarParkGameRule.single.userCar.RearWheelCollider.transform.InverseTransformPoint(ps.transform.position).z < 0);
        Host.Run("axis Vertical 0\nwait 3");
        Assert.False(ps.isPlaying);

        Main.Sington().GetUserData().nowScene = "Map2";
        dust.setParticleSystemColor();
        Assert.Equal(dust.color[1], dust.particleMaterial.GetColor("_TintColor"));
    }

    [Fact]
    public void PassengersTurnGreetAndCheer()
    {
        string log = Play("axis Vertical 1\nwait 2");
        // This picks a trigger that has a target driver. While the bike approaches, the trigger
        // turns 45 degrees (within 1) from its old rotation and greets with Hey.
        PassagerSoundEffectTrigger waiting = Object.FindObjectsOfType<PassagerSoundEffectTrigger>().First(p => p.targetMotorDriver != null);
        Assert.True(waiting.hasTurnDirection);
        Assert.Equal(45, Quaternion.Angle(Quaternion.Euler(waiting.oldRotation), waiting.transform.rotation), 1);
        Assert.Contains("FEMALE_Hey", log);

        Play();
        waiting = Object.FindObjectsOfType<PassagerSoundEffectTrigger>().First(p => p.targetMotorDriver != null);
        // Making this passenger the driver's current one turns the greeting into a cheer: Yahoo is
        // logged on exactly one line, and no Hey is logged.
        waiting.targetMotorDriver.currentPassager = waiting.motorPassager;
        log = Host.Run("axis Vertical 1\nwait 3");
        Assert.Single(log.Split('\n'), l => l.Contains("FEMALE_Yahoo"));
        Assert.DoesNotContain("FEMALE_Hey", log);
    }

    [Fact]
    public void CamerasLayersLabelsAndMarkers()
    {
        Play();
        Vector3 focus = Host.Find("FocusTarget").transform.position;
        Host.Run("axis Vertical 1\nwait 1");
        Assert.Equal(focus, Host.Find("FocusTarget").transform.position);
        Assert.Equal(LayerMask.NameToLayer("Ground"), Host.Find("Road").layer);
        Assert.Equal(LayerMask.NameToLayer("Car"), Host.Find("BodyCollider").layer);
        Transform cam = Host.Find("FixedCam").transform;
        Vector3 toBike = (CarParkGameRule.single.userCar.transform.position - cam.position).normalized;
        // A dot product above 0.999 keeps the camera's aim within about 2.6 degrees of the bike,
        // since arccos 0.999 is about 2.56 degrees.
        Assert.True(Vector3.Dot(cam.forward, toBike) > 0.999f);
        Assert.StartsWith("Velocity : ", GUILayout.lastLabel);
        Assert.Contains("Speed :" + Bike.velocity.magnitude, GUILayout.lastLabel);
        foreach (string marker in new[] { "qb_ObjectContainer", "qb_Object0", "PreLoaderChunks", "RoadMapLoader", "CockpitCamera" })
            Assert.NotNull(Host.Find(marker));
    }

    [Fact]
    public void WalkingPlayerWalksAndRidesTheCar()
    {
        Play();
        Transform walker = Host.Find("WalkingPlayer").transform;
        Animator animator = walker.GetComponent<Animator>();
        Vector3 start = walker.position;
        Host.Run("axis Vertical 1\naxis Horizontal 1\nwait 1");
        Assert.True(animator.GetBool("Walk"));
        // Forward with right steering turns the walker to a yaw of 100 degrees, rounded to a whole
        // degree. It covers over 4 units in 1 s at a steady height.
        Assert.Equal(100, walker.eulerAngles.y, 0);
        Assert.True(Vector3.Distance(start, walker.position) > 4 && walker.position.y == start.y);
        // Backwards the steering flips.
        Host.Run("axis Vertical -1\nwait 1");
        Assert.Equal(0, walker.eulerAngles.y, 0);
        Host.Run("axis Vertical 0\naxis Horizontal 0\nwait 0.1");
        Assert.True(animator.GetBool("Stand"));

        VehicleController car = Get<VehicleController>("Jeep");
        // Entering the get-on trigger sets havePeople. Key V makes the Jeep unusable for a while
        // and usable again by 1.5 s, and key C leaves it unusable.
        Assert.Contains("True", Host.Run("enter GetOnTrigger WalkingPlayer\nprint GetOnTrigger.GoUpTriger.havePeople"));
        Host.Run("key V\nwait 0.5");
        Assert.False(car.isCanUse);
        Host.Run("wait 1");
        Assert.True(car.isCanUse);
        Host.Run("key C\nwait 1.5");
        Assert.False(car.isCanUse);
        Assert.Contains("False", Host.Run("exit GetOnTrigger WalkingPlayer\nprint GetOnTrigger.GoUpTriger.havePeople"));
    }

    [Fact]
    public void HelpersPickAreasPassengersPositionsAndClickSound()
    {
        Play("click ParkingAreaMaker GetParkingAreaList");
        ParkingAreaMaker maker = Get<ParkingAreaMaker>("ParkingAreaMaker");
        // GetParkingAreaList gathers the two areas in this order, with the second one inactive.
        Assert.Equal(new[] { "ParkingArea0", "ParkingArea1" }, maker.parkingAreaPositions.Select(a => a.name));
        Assert.False(maker.parkingAreaPositions[1].gameObject.activeSelf);
        Assert.Contains(maker.GetParkingAreaPosition(true), maker.parkingAreaPositions);
        maker.parkingAreaPositions.Clear();
        // On an empty list the pick gives null and sets currentTargetIndex to -1.
        Assert.Null(maker.GetParkingAreaPosition(true));
        Assert.Equal(-1, maker.currentTargetIndex);

        PassagerLoader loader = ((GameObject)Object.Instantiate(Resources.Load("PassagerLoader"))).GetComponent<PassagerLoader>();
        // Three calls give three different passengers, and the last one's name is recorded in
        // passagerName. A fourth call gives null, so each passenger is handed out once.
        var given = Enumerable.Range(0, 3).Select(i => loader.RandomPassager()).ToList();
        Assert.Equal(3, given.Distinct().Count());
        Assert.Equal(given[2].name, CarParkGameRule.single.passagerName);
        Assert.Null(loader.RandomPassager());

        SetPosition spots = Get<SetPosition>("SetPosition");
        Host.Run("click SetPosition getposition");
        Vector3 at = spots.list[1].transform.position;
        spots.list[1].transform.position = Vector3.zero;
        Host.Run("click SetPosition setPositions");
        Assert.Equal(at, spots.list[1].transform.position);

        Host.Setup();
        // Setup runs again before the played-level count is set, so Garage loads with it at 3. The
        // button must then play its Click clip once.
        PlayerPrefs.SetInt("RatemePlayedLevels", 3);
        Host.Run("scene Garage\nwait 1\nclick FirstPurchaseButton");
        AudioSource source = Get<AudioSource>("FirstPurchaseButton");
        Assert.Equal(1, source.playCount);
        Assert.Equal("Click", source.clip.name);
    }
}
