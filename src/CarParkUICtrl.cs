/*
 * Drives the in-game HUD for a parking level. Each frame it shows the rule's time as mm:ss and the
 * user car's speed, and in free mode it also feeds time / MaxTime into the oil bars. Pause, win
 * and fail panels are opened and closed through named UITween tweens. DOTween delayed calls switch
 * the panel objects and flags once the tweens have had time to play. The control scheme stored
 * under "CtrlType" is shown on Start and again whenever the pause panel closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarParkUICtrl : MonoBehaviour
{
	public CarParkGameRule gameRule;
	public SpeedInfo speedInfo;
	public Text gameTimeText;
	public Text goodText;
	public Text infoText;

	public GameObject pause, win, fail;

	public Text starBonue, timeBonus, totalBonus, starInfo, timeInfo;

	public  float showMenuDuration = 1.0f;
	public float hideMenuDuration = 1.0f;

	public GameObject blackmask;

    public bool isShowFail = false;//是否已经显示失败界面
	void Start ()
	{
		// The mask object is removed half a second after the scene starts.
		Destroy(blackmask, 0.5f);

		if (ModeInfo.GetSington().IsInFreeMode())
		{
            UITween.ShowTween("FreeModeUi");
		}

        for (int i = 0; i < ctrls.yess.Length; i++)
        {
            ctrls.yess[i].SetActive(false);
        }
        // Only the scheme at the stored index (default 0) stays active, so the saved value must be
        // a valid index into ctrls.yess.
        ctrls.yess[PlayerPrefs.GetInt("CtrlType", 0)].SetActive(true);
	}

	//显示反转界面		
	public Button skipButton;
	public RectTransform controlButtonsRoot;//控制按钮根节点


    public Image OilFill1, OilFill2;//油量条
	/// <summary>
	/// Each call moves OilFill1 5% of the way toward the target, and Update calls it every frame in
	/// free mode, so the bar glides rather than jumps. Example: fill 1.0, target 0.5 gives 0.975.
	/// </summary>
	public void AddOilUi(float pesent){
        float yliang = OilFill1.fillAmount;
        OilFill1.fillAmount = Mathf.Lerp(yliang, pesent, 0.05f);
        // Two seconds later OilFill2 gets the same lerp from the captured old value, so it trails
        // the first bar.
        DG.Tweening.DOVirtual.DelayedCall(2f, () =>
        {
            OilFill2.fillAmount = Mathf.Lerp(yliang, pesent, 0.05f);
        });
	}

	public void OpenPause ()
	{
		pause.SetActive (true);
        UITween.ShowTween("Pause");
        // inShowingmenu is cleared only after the show animation's duration has passed.
        DG.Tweening.DOVirtual.DelayedCall(showMenuDuration, () =>
        {
            inShowingmenu = false;
        });
		// This cancels a pending hide from ClosePause, so reopening quickly does not deactivate
		// the panel mid-show.
		DG.Tweening.DOTween.Kill("ClosePause");
	}

	public void ClosePause ()
	{
        UITween.HideTween("Pause");
		DG.Tweening.DOVirtual.DelayedCall (hideMenuDuration, () => {

			pause.SetActive (false);
		}).SetId("ClosePause");

        for (int i = 0; i < ctrls.yess.Length; i++)
        {
            ctrls.yess[i].SetActive(false);
        }
        ctrls.yess[PlayerPrefs.GetInt("CtrlType", 0)].SetActive(true);
	}

	//打开failui
	public void OpenFail ()
	{
		// The flag stops repeated calls from replaying the show tween; HideFail resets it.
		if (isShowFail == false)
		{
			fail.SetActive(true);
			UITween.ShowTween("Fail");
			isShowFail = true;
		}
	}

	//打开胜利窗口
	public void OpenWin ()
	{
		win.SetActive (true);
        UITween.ShowTween("win");
	}

	//设置winui信息
	public void SetWinInfo (int starB, int timeB, string starsinfoB, string timeinfoB)
	{
		starBonue.text = string.Empty + starB;
		timeBonus.text = string.Empty + timeB;
		// The total is the sum of both bonuses, e.g. 3 and 120 show "123".
		totalBonus.text = string.Empty + (starB + timeB);
		starInfo.text = starsinfoB;
		timeInfo.text = timeinfoB;

	}

	void Update ()
	{
		FreashTime ();
		speedInfo.SetSpeed (gameRule.userCar.Speed);

		if (ModeInfo.GetSington().IsInFreeMode())
		{
            AddOilUi(CarParkGameRule.single.time / CarParkGameRule.single.MaxTime);
		}
	}

	public Text failText;


	public void ShowInfo (string info)
	{
		infoText.text = info;
        UITween.ShowTween("ShowInfo");

	}

	public void FreashGoodData (string info)
	{
		goodText.text = info;
	}

	void FreashTime ()
	{
		// The casts truncate. Example: 125.7 seconds gives 2 minutes and 5 seconds, shown as
		// "02:05".
		int minit = (int)(gameRule.time / 60);
		int second = (int)(gameRule.time - minit * 60);
		gameTimeText.text = minit.ToString ("00") + ":" + second.ToString ("00");
	}


	//改变反转按钮状态
	public  void SetSkipButtonState(bool showFlag)
	{
		// When the skip button shows, the control buttons are collapsed by zero scale rather than
		// deactivated, and restored to full scale otherwise.
		if (showFlag)
		{
			if (skipButton != null)  skipButton.gameObject.SetActive(true);
			if (controlButtonsRoot != null)  controlButtonsRoot.localScale = Vector3.zero;
		}
		else
		{
			if (skipButton != null) skipButton.gameObject.SetActive(false);
			if (controlButtonsRoot != null) controlButtonsRoot.localScale = Vector3.one;
		}
	}


	//隐藏失败窗口
	public void HideFail()
	{
        UITween.HideTween("Fail");
		isShowFail = false;
        fail.SetActive(false);
	}

	public bool inShowingmenu = false;

	public CtrlChoose ctrls;
}
