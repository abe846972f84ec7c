// A level of the ingame scene: start, clock, passengers, finish, fail and save-me, pause, camera.
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Trims the line break the print leaves, so the result compares equal to bare text like "0/2".
    /// </summary>
    static string P(string path) { return Host.Run("print " + path).Trim(); }
    static UserData User() { return Main.Sington().GetUserData(); }
    static CarParkGameRule Rule() { return CarParkGameRule.single; }
    /// <summary>
    /// Null stands both for a missing object and for one inactive in the hierarchy, so Assert.Null
    /// on it only proves the object is not showing.
    /// </summary>
    static GameObject Active(string name) { GameObject go = Host.Find(name); return go != null && go.activeInHierarchy ? go : null; }

    /// <summary>
    /// Level and car go into the user data after Setup and before the scene command, so the ingame
    /// scene that loads uses them; Play(2, "Bus3") then finds a bike named Bus3.
    /// </summary>
    static string Play(int level = 1, string car = "Bus1", string commands = "")
    {
        Host.Setup();
        User().nowlevel = level;
        User().nowcar = car;
        return Host.Run("scene ingame\nwait 0.2\n" + commands);
    }

    // The bike is put in the area (driving there) and enters it.
    static void Visit(string area, float seconds)
    {
        // The bike is moved first so that it really stands in the area when the trigger event
        // arrives. The wait then covers whatever the area starts.
        Rule().userCar.transform.position = Host.Find(area).transform.position;
        Host.Run("enter " + area + " PlayerCollider\nwait " + seconds);
    }

    static void CarryAll()
    {
        // Two rounds match the "0/2" passenger count shown at the start. Each 6 s visit outlasts
        // the roughly 5.5 s walk a passenger takes.
        for (int i = 1; i <= 2; i++)
        {
            Visit("PickUpArea" + i, 6);
            Visit("DropOffArea" + i, 6);
        }
    }

    static void Finish()
    {
        CarryAll();
        // A forward speed of 10 gives the bike something to lose at the finish, where the win is
        // expected to bring Speed to 0.
        Rule().userCar.GetRigid.velocity = Rule().userCar.transform.forward * 10;
        Visit("Finish", 8);
    }

    [Fact]
    public void StartMakesLevelAndBikeAtItsStartPoint()
    {
        string output = Play(2, "Bus3");
        GameObject bike = Host.Find("Bus3");
        Assert.Equal(new Vector3(0, 0, -5), bike.transform.position);
        Assert.Same(bike.transform.Find("CameraTarget"), Rule().followCamera.target);
        Assert.InRange(Rule().time, 149.5f, 150f);
        Assert.Equal("01:40", P("BestTime.Text.text"));
        Assert.Equal("0/2", P("GoodText.Text.text"));
        Assert.NotNull(Active("PickUpArea1"));
        Assert.Null(Active("DropOffArea1"));
        Assert.Null(Active("Finish"));
        Assert.Equal(new Vector3(-2, 0, 10), Host.Find("PickUpArea1").GetComponent<ParkingGetOnArea>().currentPasssager.transform.position);
        Assert.Contains("playlist InGame", output);
    }

    [Fact]
    public void ClockCountsDownAndHidesStars()
    {
        Play(commands: "axis Vertical 1\nwait 31");
        // 01:28 means 88 whole seconds remain after about 31.2 s of play. With the 01:00 best
        // time, BestStar1 is hidden while BestStar2 still shows.
        Assert.Equal("01:28", P("GameTimeText.Text.text"));
        Assert.Equal("01:00", P("BestTime.Text.text"));
        Assert.Null(Active("BestStar1"));
        Assert.NotNull(Active("BestStar2"));
        // With the axis held for 31 s, the speed text reads 80.
        Assert.Equal("80", P("SpeedText.Text.text"));
        Assert.InRange(Vector3.Distance(Rule().followCamera.transform.position, Rule().followCamera.target.position), 5, 12);
    }

    [Fact]
    public void PickUpWalksPassengerToSeatThenDropOffOpens()
    {
        Play();
        Rule().userCar.transform.position = Host.Find("PickUpArea1").transform.position;
        Host.Run("enter PickUpArea1 BodyCollider\nenter PickUpArea1 PlayerCollider");
        MotorPassagerAnimator passager = Host.Find("PickUpArea1").GetComponent<ParkingGetOnArea>().currentPasssager;
        Assert.False(Rule().userCar.canControl);
        // The clock is read once control is gone. It must still show this value 1.1 s later, which
        // proves it is held during the walk.
        float time = Rule().time;
        Host.Run("wait 1.1");
        Assert.True(passager.isGettingOn);
        Assert.Same(Rule().userCarDriverAnimator.passagerGetOnPath[0], passager.getOnPath);
        Assert.Equal(time, Rule().time);
        Assert.Equal(0, passager.passagerIkAnimator.ikWeight);
        // 1.1 s plus 5 s is 6.1 s in all. With 5.5 s held, about 0.6 s of running clock is left,
        // which falls in the 0.3 to 1 s range checked below.
        Host.Run("wait 5");
        Assert.Equal("PassagerSeat", passager.transform.parent.name);
        Assert.Equal("MotorBikeStand", passager.GetComponent<Animator>().state);
        Assert.Equal(1, passager.passagerIkAnimator.ikWeight);
        Assert.True(Rule().userCar.canControl);
        // The clock held during the 5.5 s walk and runs again with the control.
        Assert.InRange(time - Rule().time, 0.3f, 1f);
        Assert.Null(Active("SkipButton"));
        Assert.Equal(Vector3.one, Host.Find("ControlButtons").transform.localScale);
        Assert.NotNull(Active("DropOffArea1"));
        Assert.Null(Active("PickUpArea1"));
    }

    [Fact]
    public void SkipCutsTheWalkShort()
    {
        // At 1.6 s the walk is under way and SkipButton can be clicked. One more second must then
        // be enough to seat the passenger, well short of the normal walk.
        Play(commands: "enter PickUpArea1 PlayerCollider\nwait 1.6\nclick SkipButton\nwait 1");
        Assert.Equal("PassagerSeat", Rule().userCarDriverAnimator.currentPassager.transform.parent.name);
        Assert.True(Rule().userCar.canControl);
        Assert.Null(Active("SkipButton"));
        Assert.NotNull(Active("DropOffArea1"));
    }

    [Fact]
    public void DropOffsCountAndTheLastOpensTheFinish()
    {
        Play();
        Visit("PickUpArea1", 6);
        // The passenger is kept before the drop-off, because afterwards it is checked to be
        // unparented and standing within 1 unit of DropOffTarget1.
        MotorPassagerAnimator passager = Rule().userCarDriverAnimator.currentPassager;
        Visit("DropOffArea1", 6);
        Assert.Null(Active("SkipButton"));
        Assert.Equal(Vector3.one, Host.Find("ControlButtons").transform.localScale);
        Assert.Null(passager.transform.parent);
        Assert.InRange(Vector3.Distance(passager.transform.position, Host.Find("DropOffTarget1").transform.position), 0, 1);
        Assert.Equal("1/2", P("GoodText.Text.text"));
        Assert.NotNull(Active("PickUpArea2"));
        Visit("PickUpArea2", 6);
        Assert.Same(Rule().userCarDriverAnimator.passagerGetOnPath[1], Rule().userCarDriverAnimator.currentPassager.getOnPath);
        Assert.Null(Active("Finish"));
        Visit("DropOffArea2", 6);
        Assert.Equal("2/2", P("GoodText.Text.text"));
        Assert.NotNull(Active("Finish"));
    }

    [Fact]
    public void FinishSkidsStopsAndWinPaysNewStarsOnly()
    {
        Play();
        Finish();
        Assert.True(Rule().isWin);
        Assert.Equal(0, Rule().userCar.Speed);
        Assert.Equal("Cheer", P("DriverBody.Animator.state"));
        Assert.NotNull(Active("Star3"));
        // Three new stars pay 300. The rerun below, with 2 stars already held, pays 100, so each
        // star earned for the first time is worth 100.
        Assert.Equal("300", P("StarBonus.Text.text"));
        // The cast truncates before multiplying: a clock of 80.7 s gives 80 * 50 = 4000.
        Assert.Equal(((int)Rule().time * 50).ToString(), P("TimeBonus.Text.text"));
        // The pay is the total the screen shows.
        Assert.Equal(5000 + int.Parse(P("TotalBonus.Text.text")), User().money);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Equal(1, WelbeVel.Rateme.RatemeLevelHandler.PlayedLevelCount());
        Assert.NotNull(Active("winOverButton"));
        float angle = Rule().followCameraRotation.currentAngleOffset;
        Host.Run("wait 1");
        Assert.InRange(Rule().followCameraRotation.currentAngleOffset - angle, 44, 46);
        Host.Run("click NextLevelButton\nwait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(2, User().nowlevel);
        Assert.Equal(1f, Time.timeScale);
        Play();
        // Play runs Setup again, so money starts at 5000 once more. nowStars is set after the
        // scene loads and before the finish.
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        Finish();
        Assert.Equal("100", P("StarBonus.Text.text"));
        Assert.Equal(5000 + 100 + (int)Rule().time * 50, User().money);
    }

    [Fact]
    public void WinningTheLastLevelFinishesAndNextGoesToCover()
    {
        // Level 3 is the last one: Next leads to Cover and nowlevel stays at 3.
        Play(3);
        Finish();
        Assert.NotNull(Active("winOverButton"));
        Host.Run("click NextLevelButton\nwait 0.1");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Equal(3, User().nowlevel);
    }

    [Fact]
    public void TimeOutWithoutCoinsOrAdFails()
    {
        Play();
        // With 100 coins and no ad there is no way to pay for a save-me, so the time-out goes
        // straight to the fail screen.
        User().money = 100;
        ZallalinSDK.adAvailable = false;
        Rule().time = 0.05f;
        Host.Run("wait 1.5");
        Assert.Null(Active("Saveme"));
        Assert.NotNull(Active("Fail"));
        Assert.Equal("GAME OVER", P("InfoText.Text.text"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SaveMeByCoinsOrAdGoesOnAndRefusingFails()
    {
        Play();
        Rule().time = 0.05f;
        Host.Run("wait 0.2\nclick PayButton\nwait 0.1");
        // From the 5000 that Setup leaves, paying to go on leaves 1000, a cost of 4000.
        Assert.Equal(1000, User().money);
        Assert.False(Rule().isFail);
        Assert.Equal(1, Time.timeScale);
        // Going on refills the clock to between 119 and 120 s and resumes play at time scale 1.
        Assert.InRange(Rule().time, 119, 120);
        User().money = 0;
        Rule().time = 0.05f;
        Host.Run("wait 0.2\nclick WatchAdButton\nwait 0.1");
        Assert.InRange(Rule().time, 119, 120);
        Rule().time = 0.05f;
        Host.Run("wait 0.2\nclick RefuseButton\nwait 0.2");
        Assert.NotNull(Active("Fail"));
        Assert.False(Rule().userCar.canControl);
    }

    [Fact]
    public void CrashExplodesThenSaveMeBringsBikeAndPassengerBack()
    {
        Play();
        Visit("PickUpArea1", 6);
        // Driving into OutSideTriger with a passenger aboard crashes the bike: it is hidden and an
        // explosion object is left behind.
        Visit("OutSideTriger", 3.5f);
        Assert.Equal("You crashed!", P("FailText.Text.text"));
        Assert.False(Rule().userCar.gameObject.activeSelf);
        Assert.NotNull(Host.Find("fireExplosionBase"));
        Assert.NotNull(Active("Saveme"));
        // Paying brings the bike back at the origin with the same passenger seated. Exactly one
        // passenger exists, so no copy was made.
        Host.Run("click PayButton\nwait 1");
        Assert.True(Rule().userCar.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, Rule().userCar.transform.position);
        Assert.Equal("PassagerSeat", Rule().userCarDriverAnimator.currentPassager.transform.parent.name);
        Assert.Single(Object.FindObjectsOfType<MotorPassagerAnimator>());
        Assert.True(Rule().userCar.canControl);
    }

    [Fact]
    public void PauseOnlyWithControlAndMenusLoadScenes()
    {
        Play(commands: "click PauseButton\nwait 0.5");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Active("Pause"));
        Host.Run("click ResumeButton\nwait 1.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Active("Pause"));
        Rule().userCar.canControl = false;
        Host.Run("click PauseButton");
        Assert.Equal(1, Time.timeScale);
        Rule().OnLevelSelect();
        Host.Run("wait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Play(commands: "click PauseButton\nclick MenuButton\nwait 0.1");
        Assert.Equal("Cover", Application.loadedLevelName);
        Play();
        CarParkGameRule first = Rule();
        Host.Run("click PauseButton\nclick ResetButton\nwait 0.1");
        Assert.NotSame(first, Rule());
        Assert.Equal("ingame", Application.loadedLevelName);
    }

    [Fact]
    public void CameraGoesRoundViewsAndFirstViewRidesWithTheDriver()
    {
        // Each click moves to the next view: Camera2, then the first-person view, where the main
        // camera hangs under FirstViewCamera and the driver body is hidden, then back to Camera1
        // under CameraParent.
        Play(commands: "click CameraButton");
        Assert.Equal("Camera2", Rule().followCamera.currentView.name);
        Host.Run("click CameraButton");
        Assert.Equal("FirstViewCamera", P("MainCamera.transform.parent.name"));
        Assert.Null(Active("DriverBody"));
        Host.Run("click CameraButton");
        Assert.Equal("CameraParent", P("MainCamera.transform.parent.name"));
        Assert.Equal("Camera1", Rule().followCamera.currentView.name);
        Assert.NotNull(Active("DriverBody"));
    }

    [Fact]
    public void AddedTimeStopsAtMaxTime()
    {
        Play();
        // Each AddTime adds 10 s, taking 50 to 60, but it is capped at 120: 115 gives 120, not
        // 125.
        Rule().time = 50;
        NotificationCenter.DefaultCenter.PostNotification(Rule(), "AddTime");
        Assert.Equal(60, Rule().time);
        Rule().time = 115;
        NotificationCenter.DefaultCenter.PostNotification(Rule(), "AddTime");
        Assert.Equal(120, Rule().time);
    }
}
