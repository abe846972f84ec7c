/*
 * Runs one level of a motorbike passenger-carrying game: it spawns the level and the chosen bike,
 * runs the countdown timer, and reacts to named notifications for picking up and dropping off
 * passengers, crashing, the final skid and extra time. Start must run first, because it sets the
 * static single instance, resolves the bike's components and registers every observer the handlers
 * depend on. Passenger handling is a chain of notifications (get in area, begin get on or off, end
 * get on or off) that share currentPassager, inSkipState and the user-control flags. Win and fail
 * both end in ShowWinUI or the fail screens, which freeze time, award money and show ads.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Rateme;

public class CarParkGameRule : MonoBehaviour {

    /// <summary>
    /// Treated as km/h: ShowSkidMotor divides it by 3.6 to cap the rigidbody's m/s velocity, so 40
    /// becomes about 11.1 m/s.
    /// </summary>
    public float maxSpeedGetInDoor = 40f;

    public SmoothFollow followCamera;
    public FollowCameraRotation followCameraRotation;
    public MotorDriverFirstView motorDriverFirstView;

    public Transform targetStartPoint;

    public Text bestTime;
    private float s1Time;
    private float s2Time;
    private float s3Time;
    public GameObject player;


    public string crashInfo = "Your motorcycle crashed!";
    /// <summary>
    /// Assigned in Start from the spawned bike prefab; a value set in the inspector is overwritten.
    /// </summary>
    public RMCRealisticMotorcycleController userCar;
    public MotorDriverAnimator userCarDriverAnimator;
    public LevelParkingAreaMaker levelParkingAreaMaker;

    /// <summary>
    /// Multiplier for each whole second left on the clock in the win time bonus, e.g. 37.8 s left
    /// gives 37 * 50 = 1850.
    /// </summary>
    public int passagerGetOffAward = 50;
    /// <summary>
    /// Seconds left in the level; Update counts it down, and a value at or below zero triggers the
    /// fail path once.
    /// </summary>
    public float time = 100f;
    /// <summary>
    /// Set by the skip button and read by the end-of-walk handlers, which snap the passenger to the
    /// target and then clear it.
    /// </summary>
    public bool inSkipState = false;
    /// <summary>
    /// Camera names passed to followCamera; "FirstView" is handled separately by reparenting the
    /// camera to the driver.
    /// </summary>
    public string[] cameraList;
    public CarParkUICtrl uiCtrl;
    /// <summary>
    /// Index into cameraList of the current normal view, restored after each side-camera sequence.
    /// </summary>
    public int nowCameraIndex = 0;
    /// <summary>
    /// 时间
    /// </summary>
    public float MaxTime;
    public bool loadExcelData;
    /// <summary>
    /// Set at the start of Start, so other objects see it only after this component has started.
    /// </summary>
    public static CarParkGameRule single;

    public float hp = 3f;
    /// <summary>
    /// Speed below which the bike counts as stopped after the final skid, ending the win check.
    /// </summary>
    public float stopSpeedOffset = 0.1f;

    public bool isWin = false;
    public bool isFail = false;

    public int missionCount = 0;

    public GameObject finalPoint;
    public bool EditorLevel;

    /// <summary>
    /// Set by MotorSkid; while true, Update polls the bike's speed until it drops below
    /// stopSpeedOffset.
    /// </summary>
    public bool checkShowWin;
    public SavemePanel savemePanel;
    public bool entergame;

    int nowGoods;
    /// <summary>
    /// Passengers dropped off so far; shown as the first number of the counter on the UI.
    /// </summary>
    public int currentPassagerGetOff {
        get {
            return nowGoods;
        }
        set {
            nowGoods = value;
        }
    }
    public int level {
        // Current level number from the saved user data, used to look up timing, star and reward
        // data.
        get { return Main.Sington().GetUserData().nowlevel; }
    }
    void Awake()
    {
    }
    void Start()
    {
        
        // Assigned before anything else in Start so other scripts can reach this instance as soon
        // as it starts.
        single = this;

        // Ad failures are caught and logged so they cannot stop the level from being set up.
        try
        {
            Debug.Log("ShowInterstisialAdmob");
            ZallalinSDK.Instance().change_priority(1);
            ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
        }
        catch
        {
            Debug.Log("ShowInterstisialAdmob Error");
        }

        followCameraRotation = followCamera.gameObject.GetComponent<FollowCameraRotation>();
        // The true flag moves the camera at once instead of easing it from its scene position.
        SetCameraByName(cameraList[nowCameraIndex], true);

        // Each registered name matches a handler method of this class with the same name.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        NotificationCenter.DefaultCenter.AddObserver(this, "LevelParkingAreaMade");

        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeBeginGetOn");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeEndGetOn");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeBeginGetOff");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeEndGetOff");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeGetInAreaPark");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeGetOffAreaPark");

        NotificationCenter.DefaultCenter.AddObserver(this, "SetRotationCamera");
        NotificationCenter.DefaultCenter.AddObserver(this, "SetNormalCamera");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorBikeFlashBlack");

        NotificationCenter.DefaultCenter.AddObserver(this, "SetStartPoint");
        NotificationCenter.DefaultCenter.AddObserver(this, "MotorSkid");

        NotificationCenter.DefaultCenter.AddObserver(this, "SetPassagerDirection");

        NotificationCenter.DefaultCenter.AddObserver(this, "AddTime");

        Invoke("PlayMusic", 0.1f);
        SetMode();

        // Normal levels load their prefab and time limit from level data; an editor level starts
        // at 1 second and Update counts it up, so it never fails on time.
        if (!EditorLevel)
        {
            Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel));
            time = Main.Sington().GetNowLevelData(level).Time;
            MaxTime = time;
        }
        else
        {
            time = 1;
        }

        // An explicit targetStartPoint wins; otherwise the scene object named CarStartPoint is
        // used, which can come from the level prefab loaded just above.
        GameObject startPoint = null;
        if (targetStartPoint != null)
        {
            startPoint = targetStartPoint.gameObject;
        }
        else
            startPoint = GameObject.Find("CarStartPoint");


        // The bike prefab is picked by the saved car name and forced active so its components run.
        GameObject userCarobj = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar));
        if (!userCarobj.activeSelf)
        {
            userCarobj.SetActive(true);
        }

        if (startPoint != null)
        {
            userCarobj.transform.position = startPoint.transform.position;
            userCarobj.transform.rotation = startPoint.transform.rotation;
        }
        else
        {
            Debug.Log("Start Point is Null");
        }

        // currentCarPosition must be assigned in the inspector; it records the bike's spawn pose.
        currentCarPosition.position = userCarobj.transform.position;
        currentCarPosition.rotation = userCarobj.transform.rotation;
        userCar = userCarobj.GetComponent<RMCRealisticMotorcycleController>();
        userCarDriverAnimator = userCarobj.GetComponent<MotorDriverAnimator>();
        motorDriverFirstView = userCarobj.GetComponentInChildren<MotorDriverFirstView>();
        // The camera follows the child named CameraTarget, not the bike root.
        followCamera.target = userCarobj.transform.FindChild("CameraTarget");

        // The start marker is removed once the bike has been placed on it.
        Destroy(startPoint);

        // Counted after the level prefab is instantiated, so the level's own MissionPoint objects
        // are included; BusPeopleGoInOver counts it down to reveal finalPoint.
        missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;

        // The three star thresholds are read once here for the best-time display coroutine.
        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;
        StartCoroutine(DetactTime());



        // The skip button starts hidden and is shown only during passenger walk animations.
        SetHideSkipButton();

    }

    /// <summary>
    /// Set from ModeInfo by SetMode; picks between the star reward and the fixed free-mode payout.
    /// </summary>
    [HideInInspector]
    public bool isFreeMode = false;
    /// <summary>
    /// Shows the time needed for the next star: as the countdown passes each threshold it hides one
    /// BestStar and shows the next lower target, so s3Time must be the largest and s1Time the
    /// smallest.
    /// </summary>
    IEnumerator DetactTime()
    {
        Debug.Log("Updata Time Best");


        bestTime.text = GetTimeString(s3Time);
        while (time > s3Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar1");
        bestTime.text = GetTimeString(s2Time);
        while (time > s2Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar2");
        bestTime.text = GetTimeString(s1Time);
        while (time > s1Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar3");
        bestTime.text = GetTimeString(s1Time);
    }
    public GameObject[] peoples;
    public bool loadpassager = false;
    public GameObject Flyreward;
    /// <summary>
    /// Shows the Flyreward object only in free mode, so Flyreward must be assigned in every scene.
    /// </summary>
    public void SetMode()
    {
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            isFreeMode = true;
            Flyreward.gameObject.SetActive(true);
        }
        else
        {
            isFreeMode = false;
            Flyreward.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Formats seconds as mm:ss by truncation, e.g. 125.7 gives 2 minutes and (int)5.7 = 5 seconds,
    /// so "02:05".
    /// </summary>
    public string GetTimeString(float mtime)
    {
        int minutes = (int)(mtime / 60f);
        int seconds = (int)(mtime - (minutes * 60));
        return minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    /// <summary>
    /// The sender must be a StartPoint; the stored transform is used by Start only if this runs
    /// before it.
    /// </summary>
    public void SetStartPoint( NotificationCenter.Notification note)
    {
        targetStartPoint = (note.sender as StartPoint).transform;
    }

    public void SetRotationCamera(NotificationCenter.Notification note)
    {

    }

    /// <summary>
    /// Returns the camera to the current normal view after a side-camera sequence.
    /// </summary>
    public void SetNormalCamera(NotificationCenter.Notification note)
    {
        SetCameraByName(cameraList[nowCameraIndex]);
    }
    /// <summary>
    /// Switches the follow camera by name; without setPositionRightNow it moves there over its own
    /// update.
    /// </summary>
    void SetCameraByName(string targetname, bool setPositionRightNow = false)
    {
        followCamera.ChangeCameraByName(targetname);

        if (setPositionRightNow)
        {
            followCamera.UpdateCamera(true);
        }
    }

    void ShowTip1()
    {
        Instantiate(Resources.Load("Tip1"));
    }

    void ShowTip2()
    {
        Instantiate(Resources.Load("Tip2"));
    }


    void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
    }

    /// <summary>
    /// The timer pauses while controlByOther is true, which SetUserControlState sets during
    /// passenger boarding and drop-off.
    /// </summary>
    void Update()
    {
        if (!EditorLevel)
        {
            if (!userCar.controlByOther)
                if (time > 0f)
                    time -= Time.deltaTime;
        }
        else
        {
            time += Time.deltaTime;
        }
        // isFail guards the fail path so it starts only once, even though time stays at or below
        // zero on later frames.
        if (time <= 0f)
        {
            if (!isFail)
            {
                isFail = true;
                ShowFailWithDelay(1f);
            }
        }

        if (checkShowWin)
        {

            // Waits until the bike has almost stopped after the final skid before the cheer and
            // win sequence.
            if (userCar.GetRigid.velocity.magnitude < stopSpeedOffset)
            {
                checkShowWin = false;
                // The true argument makes the delay ignore time scale, as in the other DelayedCall
                // uses here.
                DOVirtual.DelayedCall(0.5f, () =>
                {

                    ShowCheerGesture();
                }
                , true);
            }
        }
    }

    /// <summary>
    /// Level 1 uses a different priority and ad type from all other levels.
    /// </summary>
    void ShowAD()
    {
        if (level == 1)
        {
            ZallalinSDK.Instance().change_priority(3);
            ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            ZallalinSDK.Instance().change_priority(1);
            ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
        }
    }

    /// <summary>
    /// 显示失败
    /// </summary>
    public void ShowFail1()
    {
        // Stops music, freezes time and disables control; the fail panel opens 0.1 s later through
        // a delay that ignores time scale.
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("Fail");
        TimeManager.scale = 0f;
        ShowAD();
        DOVirtual.DelayedCall(0.1f, uiCtrl.OpenFail,true);
        userCar.canControl = false;
    }
    /// <summary>
    /// 显示失败
    /// </summary>
    void ShowFailWithDelay(float delay = 2)
    {
        // With at least 4000 money or an ad available, the save-me panel is shown instead of the
        // fail screen, and delay is not used.
        ZallalinSDK.Instance().HideBannerAd();
        if (Main.Sington().GetUserData().money >= 4000 || savemePanel.hasad)
        {
            savemePanel.ShowPanel();
        }
        else
        {
            DOVirtual.DelayedCall(delay, ShowFail, true);
        }
    }
    void ShowFail()
    {
        // Only the timeout case shows "GAME OVER"; other failures set their own text before this
        // runs.
        if (time <= 0)
        {
            uiCtrl.ShowInfo("GAME OVER");
        }

        ShowAD();
        TimeManager.scale = 0f;
        uiCtrl.OpenFail();
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        // Switches to the named park camera and takes control away from the player.
        followCamera.ChangeCameraByName("Camera2");
        userCar.canControl = false;
    }

    void OutSide(NotificationCenter.Notification note)
    {
        
        Debug.Log("Out Side "+Time.time);
        // The view is switched out of FirstView before canControl is cleared, because
        // CameraNextChange does nothing once control is off.
        if (cameraList[nowCameraIndex] == "FirstView")
        {
            CameraNextChange();
        }
        userCar.canControl = false;
        // The explosion at 1 s and the fail sequence at 1.5 s are scheduled only for the first
        // failure.
        if (!isFail)
        {
            Invoke("ShowOutSideOver", 1.5f);
            Invoke("ShowExplosion", 1);
        }

        TimeManager.scale = 0.5f;
        // Moves the center of mass 5 units up in local space, so the bike tips over easily during
        // the crash.
        userCar.GetComponent<Rigidbody>().centerOfMass = new Vector3(0,5,0);
        isFail = true;
    }

    void SetPassagerDirection(NotificationCenter.Notification note)
    {
        if (userCar != null)
        {
            // The sender must be a PassagerSoundEffectTrigger; it turns that passenger to face the
            // driver.
            PassagerSoundEffectTrigger target = note.sender as PassagerSoundEffectTrigger;
            target.SetFaceToMotorDriver(userCarDriverAnimator);
        }
    }

    void ShowExplosion()
    {
        // Freezes the physics and hides the bike; the camera target is cleared so the camera stops
        // following the hidden bike.
        userCar.GetRigid.isKinematic = true;
        userCar.gameObject.SetActive(false);
        followCamera.target = null;
        Instantiate(Resources.Load("fireExplosionBase"), userCar.gameObject.transform.position, userCar.gameObject.transform.rotation);
        MasterAudio.PlaySound("explosion");
    }

    void GoodChange(NotificationCenter.Notification note)
    {
        // Copies the trigger's remaining goods count and shows it against the total goods count.
        nowGoods = (note.sender as GoodTriger).totleGoods;
        uiCtrl.FreashGoodData((note.sender as GoodTriger).totleGoods + "/" + (note.sender as GoodTriger).goods.Length);
        // The loss is checked again after 1 s in ShowGoodLoseOver, so the fail runs only if the
        // count is still zero then.
        if (nowGoods == 0 && !isFail)
        {
            Invoke("ShowGoodLoseOver", 1f);
        }
    }

    void ShowGoodLoseOver()
    {
        if (nowGoods == 0)
        {
            isFail = true;
            uiCtrl.ShowInfo("All the goods lost!");
            ShowFailWithDelay();
            MasterAudio.PlaySound("TimeOut");
        }
    }

    void ShowOutSideOver()
    {
        
        // Runs only if OutSide found no earlier failure; the crash text is set before the fail
        // path picks a panel.
        TimeManager.scale = 0.5f;
        uiCtrl.failText.text = "You crashed!";

        ShowFailWithDelay();
        MasterAudio.PlaySound("TimeOut");
    }

    void LevelParkingAreaMade(NotificationCenter.Notification note)
    {
        // The sender must be a LevelParkingAreaMaker; the counter total is half its point count
        // with integer division, so 6 or 7 points both show x/3.
        levelParkingAreaMaker = (note.sender as LevelParkingAreaMaker);
        levelParkingAreaMaker.InitPassagerPointIndex();
        currentPassagerGetOff = 0;
        uiCtrl.FreashGoodData(currentPassagerGetOff + "/" + ((levelParkingAreaMaker.passagerPointList.Count) /2).ToString());

    }

    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        // Gives control back after boarding and restores the current normal camera.
        userCar.canControl = true;
        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);

        // When the last mission point is done, finalPoint is activated as the next goal.
        missionCount --;

        if (missionCount == 0)
        {
            finalPoint.SetActive(true);
        }

        // Level 1 also shows the second tip 1 s later.
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            Invoke("ShowTip2", 1);
        }

    }

    public void SetShowSkipButton()
    {
        uiCtrl.SetSkipButtonState(true);
    }

    public void SetHideSkipButton()
    {
        uiCtrl.SetSkipButtonState(false);
    }

    /// <summary>
    /// Sets inSkipState and skips whichever walk is running; the end-of-walk handlers then use
    /// inSkipState to snap the passenger into place.
    /// </summary>
    public void SkipThePasagerWalkAnimator()
    {
        inSkipState = true;
        if (userCarDriverAnimator.currentPassager.isGettingOn)
        {
            userCarDriverAnimator.currentPassager.SkipWalkOn();
        }
        else if(userCarDriverAnimator.currentPassager.isGettingOff)
        {
            userCarDriverAnimator.currentPassager.SkipWalkOff();
        }
    }

    void MotorBikeBeginGetOn(NotificationCenter.Notification note)
    {
        // The skip button appears 0.5 s after boarding starts, through a delay that ignores time
        // scale.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            SetShowSkipButton();
        }
        , true);
    }

    void MotorBikeEndGetOn(NotificationCenter.Notification note)
    {
        // A short fade hides the passenger being seated; both delayed calls below run 0.5 s later,
        // during the fade.
        MotorBikeFlashBlack(null);

        DOVirtual.DelayedCall(0.5f, () =>
        {
            SetPassagerSeatState();
        }
        , true);

        DOVirtual.DelayedCall(0.5f, () =>
        {
            SetToWalkOnTargetPosition();
        }
        , true);

        SetHideSkipButton();
        SetUserControlState(true);
        // The passenger is unparented now and then reparented to the seat by SetPassagerSeatState
        // 0.5 s later.
        userCarDriverAnimator.currentPassager.transform.SetParent(null);
        // A null note comes from SetPassagerSeatState2, which restores a passenger without
        // advancing to the next parking area.
        if (note != null)
            levelParkingAreaMaker.NextParkingArea();
        SetCameraByName(cameraList[nowCameraIndex]);
    }

    /// <summary>
    /// Only acts after a skip, snapping the passenger to the end of the walk-on path and clearing
    /// the skip flag.
    /// </summary>
    void SetToWalkOnTargetPosition()
    {
        if (inSkipState)
        {
            userCarDriverAnimator.currentPassager.SetToWalkOnTargetPosition();
            inSkipState = false;
        }
    }

    /// <summary>
    /// Fades, unseats the passenger after 0.5 s and shows the skip button after 1 s, while the
    /// walk-off animation plays.
    /// </summary>
    void MotorBikeBeginGetOff(NotificationCenter.Notification note)
    {
        MotorBikeFlashBlack(null);

        DOVirtual.DelayedCall(1, () =>
        {
            
            SetShowSkipButton();
        }
        , true);

        DOVirtual.DelayedCall(0.5f, () =>
        {
            SetPassagerSeatState(false);
        }
        , true);
    }

    void MotorBikeEndGetOff(NotificationCenter.Notification note)
    {
        // On a skip, the snap and the clearing of currentPassager run 0.5 s later in
        // SetToWalkOffTargetPosition; inSkipState is still true at the check below, so the
        // passenger is not cleared twice.
        if (inSkipState)
        {
            MotorBikeFlashBlack(null);
            DOVirtual.DelayedCall(0.5f, SetToWalkOffTargetPosition, true);
            
        }
        SetHideSkipButton();
        SetUserControlState(true);
        levelParkingAreaMaker.NextParkingArea();
        // Counts the drop-off and updates the counter against half the passenger point count.
        currentPassagerGetOff++;
        uiCtrl.FreashGoodData(currentPassagerGetOff + "/" + (levelParkingAreaMaker.passagerPointList.Count / 2).ToString());

        SetCameraByName(cameraList[nowCameraIndex]);
        if (!inSkipState)
        {
            userCarDriverAnimator.currentPassager = null;
        }
    }

    /// <summary>
    /// Only acts after a skip: snaps the passenger to the drop-off target, clears it from the
    /// driver and resets the skip flag.
    /// </summary>
    public void SetToWalkOffTargetPosition()
    {
        if (inSkipState)
        {
            userCarDriverAnimator.currentPassager.SetToWalkOffTargetPosition();
            userCarDriverAnimator.currentPassager = null;
            inSkipState = false;
        }
    }

    void MotorBikeGetInAreaPark(NotificationCenter.Notification note)
    {
        // Control is taken away at once, which also pauses the timer; the passenger starts walking
        // to the bike 1 s later.
        SetUserControlState(false);

        MasterAudio.PlaySound("whistling");
        // The sender must be a ParkingGetOnArea; it supplies the passenger and the target point.
        ParkingGetOnArea currentGetOnArea = (note.sender as ParkingGetOnArea);
      
        DOVirtual.DelayedCall(1, () =>
        {
            GetOnMotorWithDelay(currentGetOnArea);
        }
        , true);
    }

    void GetOnMotorWithDelay(ParkingGetOnArea currentGetOnArea)
    {
        userCarDriverAnimator.currentPassager = currentGetOnArea.currentPasssager;
        // A negative local x means the target lies on the driver's left, so path 0 is used with
        // the RightSide camera; otherwise path 1 with LeftSide.
        if (userCarDriverAnimator.transform.InverseTransformPoint(currentGetOnArea.passagerTargetTransform.position).x < 0)
        {
            userCarDriverAnimator.currentPassager.BeginGetOn(userCarDriverAnimator.passagerGetOnPath[0], null, 0f);
            SetCameraByName("RightSide");
        }
        else
        {
            userCarDriverAnimator.currentPassager.BeginGetOn(userCarDriverAnimator.passagerGetOnPath[1], null, 0f);
            SetCameraByName("LeftSide");
        }

    

        // Records the area the passenger came from on the passenger.
        userCarDriverAnimator.currentPassager.getOnParkingArea = currentGetOnArea.gameObject;
    }

    /// <summary>
    /// canControl and controlByOther are always set as opposites; Update pauses the timer while
    /// controlByOther is true.
    /// </summary>
    void SetUserControlState(bool controlFlag)
    {
        userCar.canControl = controlFlag;
        userCar.controlByOther = !controlFlag;
    }

    void MotorBikeGetOffAreaPark(NotificationCenter.Notification note)
    {
        SetUserControlState(false);

        ParkingGetOffArea currentGetOffArea = (note.sender as ParkingGetOffArea);
        // Same side test as boarding: a negative local x picks path 0 and the RightSide camera;
        // the walk goes to the area's target after a 0.5 s delay argument.
        if (userCarDriverAnimator.transform.InverseTransformPoint(currentGetOffArea.passagerTargetTransform.position).x<0)
        {
            userCarDriverAnimator.currentPassager.BeginGetOff(userCarDriverAnimator.passagerGetOffPath[0], currentGetOffArea.passagerTargetTransform, 0.5f);
            SetCameraByName("RightSide");

        }
        else
        {
            userCarDriverAnimator.currentPassager.BeginGetOff(userCarDriverAnimator.passagerGetOffPath[1], currentGetOffArea.passagerTargetTransform, 0.5f);
            SetCameraByName("LeftSide");
        }

       
        userCarDriverAnimator.currentPassager.getOnParkingArea = currentGetOffArea.gameObject;
    }

    /// <summary>
    /// Seating parents the passenger to the seat transform at zero offset and turns its IK weight
    /// to 1; unseating sets the weight to 0 and detaches it.
    /// </summary>
    public void SetPassagerSeatState(bool isGetOnState = true)
    {
        if (isGetOnState)
        {
            loadpassager = true;
            userCarDriverAnimator.SetPassagerIkControlWeight(1);
            userCarDriverAnimator.currentPassager.transform.SetParent(userCarDriverAnimator.passagerTargetTransform);
            userCarDriverAnimator.currentPassager.transform.localPosition = Vector3.zero;
            userCarDriverAnimator.currentPassager.transform.localRotation = Quaternion.identity;
        }
        else
        {
            loadpassager = false;

            userCarDriverAnimator.SetPassagerIkControlWeight(0f);
            userCarDriverAnimator.currentPassager.transform.SetParent(null);
        }
    }

    public void SetPassagerSeatState2()
    {
        // Spawns a copy of the prefab whose name equals passagerName; if several match, the last
        // one wins, and if none match, oldpassager keeps its earlier value.
        for (int i = 0; i < peoples.Length; i++)
        {
            if (peoples[i].name == passagerName)
            {
                oldpassager = Instantiate(peoples[i].gameObject).GetComponent<MotorPassagerAnimator>();
            }
        }
        // The restored passenger is stood up and then run through the end-of-boarding path with a
        // null note, so the parking area does not advance.
        userCarDriverAnimator.currentPassager = oldpassager;
        userCarDriverAnimator.currentPassager.GetComponent<MotorPassagerAnimator>().SetPasagerMotorStand(0.5f, 0.1f);
        MotorBikeEndGetOn(null);
        userCarDriverAnimator.currentPassager.GetComponent<PassagerSoundEffectTrigger>().hasTurnDirection = true;
    }

    void MotorBikeFlashBlack(NotificationCenter.Notification note)
    {
        // A 0.25 s fade on this object, used to hide sudden passenger and bike moves.
        FadeEffect.DoFade(0.25f, gameObject, string.Empty, 0.5f);
    }

    void MissionComplete(NotificationCenter.Notification note)
    {
        // Opens the end door and plays its sound.
        UITween.ShowTween("EndDoor");    
        MasterAudio.PlaySound("Door");
    }

    void MotorSkid(NotificationCenter.Notification note)
    {
        // Fades 0.5 s into the skid, while ShowSkidMotor starts the skid and arms the win check in
        // Update.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            
            MotorBikeFlashBlack(null);
        }
        , true);
        // The sender must be a MotorSkidPosition; its transform is where the bike is placed for
        // the final skid.
        MotorSkidPosition target = (note.sender as MotorSkidPosition);
        ShowSkidMotor(target.transform);
        checkShowWin = true;
    }

    void ShowSkidMotor(Transform targetNewTransform)
    {
        SetCameraByName("LeftSide");
        // Clears input and caps speed at maxSpeedGetInDoor, e.g. 40 km/h gives about 11.1 m/s; the
        // bike is moved to the skid point 1 s later.
        userCar.UpdateInputs(0, 0);
        if (userCar.GetRigid.velocity.magnitude >= maxSpeedGetInDoor / 3.6f)
        {
            userCar.GetRigid.velocity = userCar.GetRigid.velocity.normalized * maxSpeedGetInDoor / 3.6f;
        }
        userCarDriverAnimator.ToggleWheelSkidAnyway(true);
        DOVirtual.DelayedCall(1f, () =>
        {
            DelaySkidPosition(targetNewTransform);
        }
        , true);
    }

    void DelaySkidPosition(Transform targetNewTransform)
    {
        // Places the bike at the skid point facing its forward and gives it maxSpeed, treated as
        // km/h, along that direction.
        userCar.UpdateInputs(0, -1, true);
        userCarDriverAnimator.ToggleWheelSkidAnyway(true);
        userCar.transform.forward = targetNewTransform.forward;
        userCar.transform.position = targetNewTransform.position;
        userCar.GetRigid.velocity = userCar.maxSpeed / 3.6f * targetNewTransform.forward;
    }


    /// <summary>
    /// Called 0.5 s after the bike stops; it clears input and wheel skid, then starts the win
    /// sequence.
    /// </summary>
    public void ShowCheerGesture()
    {
        // force stop
        userCar.UpdateInputs(0, 0);
        userCarDriverAnimator.ToggleWheelSkidAnyway(false);

        ShowCompleteEffect();
    }

    public void QuitFreeMode()
    {
        // Closing an open pause panel adds 0.5 s, so the win screen opens 1 s after quitting
        // instead of 0.5 s.
        float mdelay = 0.5f;
        if (uiCtrl.pause.gameObject.activeSelf)
        {
            uiCtrl.ClosePause();
            mdelay += 0.5f;
        }
        TimeManager.scale = 0.5f;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(mdelay, () =>
        {
            ShowWinUI();
        }
        , true);
    }
    /// <summary>
    /// The win UI opens 2 s later through a delay that ignores time scale; isWin is set now so
    /// ShowPause is blocked in between.
    /// </summary>
    void ShowCompleteEffect()
    {
        isWin = true;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, () =>
        {
            ShowWinUI();
        }
        , true);

    }
    /// <summary>
    /// Freezes time and turns on the rotating camera, which ignores time scale and turns at 45
    /// degrees per second, then opens the win panel.
    /// </summary>
    void ShowWinUI()
    {
        isWin = true;
        ShowAD();
        ZallalinSDK.Instance().HideBannerAd();
        TimeManager.scale = 0;
        followCameraRotation.rotationSpeed = 45f;
        followCameraRotation.rotationIgnoreTimeScale = true;
        followCameraRotation.currentAngleOffset = 0;
        SetRotationCamera(null);
        uiCtrl.OpenWin();

        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");

        // Star mode: each threshold beaten by the time left earns a star and adds 0.3 s to the
        // reveal delay. With thresholds of 20, 40 and 60 and 50 s left, two stars are earned and
        // timeOffset is 1.6.
        if (!ModeInfo.GetSington().IsInFreeMode())
        {
            UITween.SetTweenHide("Star1");
            UITween.SetTweenHide("Star2");
            UITween.SetTweenHide("Star3");
            int stars = 0;
            float timeOffset = 1;
            if (time > Main.Sington().GetNowLevelData(level).g1st)
            {
                timeOffset += 0.3f;
                UITween.ShowTween("Star1");
                stars++;

            }
            if (time > Main.Sington().GetNowLevelData(level).g2st)
            {
                UITween.ShowTween("Star2");
                timeOffset += 0.3f;
                stars++;

            }
            if (time > Main.Sington().GetNowLevelData(level).g3st)
            {
                UITween.ShowTween("Star3");
                timeOffset += 0.3f;
                stars++;
            }

            int totalStars = 0;
            int addStar = 0;

            // Money is paid only for stars above the saved best, e.g. 3 stars over a saved 1 gives
            // addStar 2 and totalStars 2 times the level's money value; the saved count then
            // becomes 3.
            if (stars > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
            {
                addStar = stars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
                totalStars = (stars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = (stars);
            }
            // Unlocks the following level; the last level has none.
            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;

            // The cast applies to time before the multiply, so only whole seconds earn the bonus.
            int timeBonus = (int)time * passagerGetOffAward;
            uiCtrl.SetWinInfo(totalStars, timeBonus, "x" + addStar + "    x" + Main.Sington().GetNowLevelData(level).money, "x" + (int)time + "    x" + passagerGetOffAward);

            // The payout is the total the win screen shows: the star bonus plus the time bonus.
            Main.Sington().GetUserData().money += totalStars + timeBonus;
            // The result appears after timeOffset, and the buttons appear 1 s later, once the
            // rating handler calls back.
            DOVirtual.DelayedCall(timeOffset, () =>
          {
              UITween.ShowTween("winOver");
          }
           , true);
            DOVirtual.DelayedCall(timeOffset + 1, () =>
            {
                RatemeLevelHandler.Instance.CompleteLevel(Main.Sington().GetUserData().nowlevel.ToString(), () =>
                {
                    UITween.ShowTween("winOverButton");
                });
            }
            , true);
        }
        else if (ModeInfo.GetSington().IsInFreeMode())
        {
            // Free mode always pays 15000, with no stars and no level unlock.
            uiCtrl.SetWinInfo(0, 15000, string.Empty + Main.Sington().GetNowLevelData(level).money, "x" + (int)time + "    x" + passagerGetOffAward);
            Main.Sington().GetUserData().money += 15000;
            DOVirtual.DelayedCall(1.5f, () =>
            {
                UITween.ShowTween("winOver");
            }
        , true);
            DOVirtual.DelayedCall(2.5f, () =>
            {
                RatemeLevelHandler.Instance.CompleteLevel(Main.Sington().GetUserData().nowlevel.ToString(), () =>
                {
                    UITween.ShowTween("winOverButton");
                });
            }
            , true);

        }
    }

    void HitSomeThing(NotificationCenter.Notification note)
    {
    }

    /// <summary>
    /// The view cannot change while the player has no control, such as during boarding or after a
    /// crash.
    /// </summary>
    public void CameraNextChange()
    {
        if (!userCar.canControl)
        {
            return;
        }


        ChangeCameraViewWithCarControl();
    }

    void ChangeCameraViewWithCarControl()
    {
        // Steps to the next camera name, wrapping to index 0 after the last.
        nowCameraIndex++;
        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
        // FirstView is used only when the bike has a MotorDriverFirstView; the bike must also
        // carry a PartyBus component.
        if (cameraList[nowCameraIndex] == "FirstView" && motorDriverFirstView != null)
        {
            ToggleFirstView(true);
            userCar.GetComponent<PartyBus>().SetFirstState(true);
        }
        else
        {
            ToggleFirstView(false);
            followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
            userCar.GetComponent<PartyBus>().SetFirstState(false);
        }
    }

    /// <summary>
    /// Returns true only when first view was entered; otherwise the camera goes back under its
    /// normal parent, reset to zero local position and rotation.
    /// </summary>
    bool ToggleFirstView(bool isFirstView)
    {
        if (isFirstView && motorDriverFirstView != null)
        {
            motorDriverFirstView.FreshRotation();
            followCameraRotation.targetCamera.transform.parent = motorDriverFirstView.currentTransform;
            followCameraRotation.targetCamera.transform.localPosition = Vector3.zero;
            followCameraRotation.targetCamera.transform.localRotation = Quaternion.identity;
            motorDriverFirstView.enabled = isFirstView;
            return true;
        }
        else
        {
            followCameraRotation.targetCamera.transform.parent = followCameraRotation.normalTargetCameraParent;
            followCameraRotation.targetCamera.transform.localPosition = Vector3.zero;
            followCameraRotation.targetCamera.transform.localRotation = Quaternion.identity;

            if (motorDriverFirstView != null)
            {
                motorDriverFirstView.enabled = isFirstView;
            }

            return false;
        }
    }

    // LevelUI

    public void ShowPause()
    {
        // Can Control make sure wont trigger the pause
        if (!userCar.canControl|| isFail || isWin)
        {
            // Pause is refused during cutscenes, after a fail and after a win, so it cannot stack
            // with those panels.
            return;
        }
        // Freezes time and hides the banner while paused; HidePause restores time scale 1 and
        // shows the banner again.
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
        ZallalinSDK.Instance().HideBannerAd();

    }

    public void HidePause()
    {
        TimeManager.scale = 1f;
        uiCtrl.ClosePause();
        HeyzapAdsManager.Instance().ShowBannerAd();

    }

    public void OnMenu()
    {
        // Each scene change sets time scale back to 1 first, because the win, fail and pause
        // screens leave it at 0.
        TimeManager.scale = 1;
        Loading.LoadScene("Cover");
    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage");
    }

    public void OnReset()
    {
        TimeManager.scale = 1;
        // Reloads the scene that is currently loaded.
        Loading.LoadScene(Application.loadedLevelName);
    }

    public void OnNextLevel()
    {
        TimeManager.scale = 1;
        // When there is no next level, the Cover scene is loaded and nothing else.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover");
            return;
        }
        // Advances the saved level and goes to the Garage scene rather than loading the level
        // directly.
        Main.Sington().GetUserData().nowlevel++;
            Loading.LoadScene("Garage");
    }
    /// <summary>
    /// Seconds added by each AddTime notification.
    /// </summary>
    public float add_time = 10;
    public void AddTime(NotificationCenter.Notification note)
    {
            // Adds add_time but never goes above MaxTime, e.g. 95 s left plus 10 with a MaxTime of
            // 100 gives 100.
            if (time + add_time >= MaxTime)
            {
                time = MaxTime;
            }
            else {
                time += add_time;
            }
    }
    /// <summary>
    /// Adds a fraction of MaxTime, clamped to MaxTime; with a MaxTime of 100, 0.25 adds 25 s.
    /// </summary>
    public void Addtimepesent(float pesent)
    {
        if (time + MaxTime * pesent >= MaxTime)
        {
            time = MaxTime;
        }
        else
        {
            time += MaxTime * pesent;
        }
    }
    public int sknIndex = -1;
    /// <summary>
    /// The passenger spawned by SetPassagerSeatState2.
    /// </summary>
    public MotorPassagerAnimator oldpassager;
    public Transform currentCarPosition;
    /// <summary>
    /// Name matched against the peoples prefabs in SetPassagerSeatState2.
    /// </summary>
    public string passagerName;
}
