/*
 * Runs the title screen. It syncs the sound and music toggles with the saved volumes and opens or
 * closes settings. It starts either the career or free mode. Free mode unlocks either by purchase
 * or by a rewarded ad; both paths write FreeModeIsUnLock = 1, hide the offer panel and refresh the
 * free-mode button images.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using eeGames.Widget;

public class Cover : ZallalinComponent
{
	public Toggle music, sound;
	bool isSettingOpen = false;

	public GameObject nomalFreemodeImage;
	public GameObject noNormalFreemodeImage;

    public RewardWatchAdButtonItem watchadUnlock;
    public string freeModePrice = "$3.99";
    public string freeModeKey = "FreeModeKey_6";
    void Start()
    {
        if (watchadUnlock != null)
        {
            // Routes the ad button's press to the SDK and its completion to SuccessWatchADs.
            watchadUnlock.availableActionButton = OnClickWatchVideo;
            watchadUnlock.finishWatchAdAction = SuccessWatchADs;
        }

		UITween.ShowTween ("Cover");
		
		// The toggles are turned off only when the saved volume is exactly 0.
		if (PersistentAudioSettings.MixerVolume == 0)
		{
			sound.isOn = false;
		}
		
		if (PersistentAudioSettings.MusicVolume == 0)
		{
			music.isOn = false;
		}

		setFreeModeBtn();
	}
	
	public void OnSound (bool ison)
	{
		if (ison) {
			PersistentAudioSettings.MixerVolume = 1.0f;
		} else {
			PersistentAudioSettings.MixerVolume = 0;
		}
	}

	public void OnMusic (bool ison)
	{
		
		if (ison) {
			PersistentAudioSettings.MusicVolume =1.0f;
		} else {
			PersistentAudioSettings.MusicVolume = 0;
		}
	}

	public void OnSetting ()
	{
		if (!isSettingOpen) {
			isSettingOpen = true;
			UITween.ShowTween ("Setting");
		} else {
			isSettingOpen = false;
			UITween.HideTween ("Setting");
		}
	}

	public void OnCloseSetting()
	{
		isSettingOpen = false;
		UITween.HideTween ("Setting");
	}
	
	public void OnHelp ()
	{
		ChangeScene.StartChange ("Help", 2f);
	}

	public void OnPlayer ()
	{
		// On the first run ("FristTime" is still 0), level 1 loads straight into the game. Later
		// runs go to the garage. Both paths clear the free-mode flag.
		if(PlayerPrefs.GetInt ("FristTime", 0) == 0){
			PlayerPrefs.SetInt ("FristTime", 1);
			Main.Sington ().GetUserData ().nowlevel = 1;
			Loading.LoadScene ("ingame", "Loading");
		}else{
			Loading.LoadScene ("Garage", "Loading");
		}
		PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
	}

	//进入自由模式
	public void OnFreeMode ()
	{
		// If free mode cannot be unlocked, the purchase offer panel is shown instead.
		if (ModeInfo.GetSington().UnlockFreeMode())
		{
			Loading.LoadScene ("Garage", "Loading");
			PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 1);
			PlayerPrefs.SetInt(ModeInfo.GetSington().HaveEnteredFreeMode, 1);
		}
		else
		{
			UITween.ShowTween("FreeModePanel");
		}
	}

	//实际付费解锁
	public  void OnRealMoneyBuy()
	{
        ZallalinSDK.Instance().BillItem(this,freeModeKey);

    }

    /// <summary>
    /// Does the same as SuccessWatchADs, so either unlock path leaves identical state.
    /// </summary>
    public override void BuySucceeded()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        HideFreePanel();
        setFreeModeBtn();
    }

    public  void OnClickWatchVideo(RewardWatchAdButtonItem targetButton)
    {
        ZallalinSDK.Instance().WatchRewardAd(targetButton);

    }

    public void SuccessWatchADs()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        HideFreePanel();
        setFreeModeBtn();
    }

	//设置解锁自由模式图片与按钮状态
	public void setFreeModeBtn()
	{
		// A missing key reads as 0, so free mode shows as locked until a 1 is stored.
		if (PlayerPrefs.GetInt (ModeInfo.GetSington ().FreeModeIsUnLock) == 1) {
			nomalFreemodeImage.SetActive(true);
			noNormalFreemodeImage.SetActive(false);
		} else {
			nomalFreemodeImage.SetActive(false);
			noNormalFreemodeImage.SetActive(true);
		}
	}

	//隐藏购买面板
	public void HideFreePanel()
	{
		UITween.HideTween ("FreeModePanel");
	}

	
}
