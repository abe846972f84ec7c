using UnityEngine;

/// <summary>
/// Offered when the level is lost by time or crash: paying price coins or watching an ad lets the
/// level go on; refusing shows the fail panel.
/// </summary>
public class SavemePanel : ZallalinComponent
{
	public int price = 4000;

	public bool hasad
	{
		get { return ZallalinSDK.Instance().IsRewardAdReady(); }
	}

	public void ShowPanel()
	{
		gameObject.SetActive(true);
		UITween.ShowTween("Saveme");
		TimeManager.scale = 0;
	}

	public void OnPay()
	{
		if (Main.Sington().GetUserData().money < price)
			return;
		Main.Sington().GetUserData().money -= price;
		SaveMe();
	}

	public void OnWatchAd()
	{
		ZallalinSDK.Instance().WatchRewardAd(this);
	}

	public override void OnRewardAdCompleted()
	{
		SaveMe();
	}

	public void OnRefuse()
	{
		HidePanel();
		CarParkGameRule.single.ShowFail1();
	}

	void HidePanel()
	{
		UITween.HideTween("Saveme");
		gameObject.SetActive(false);
	}

	// After a crash the exploded bike is put back where the level started it, and a passenger who
	// rode is seated again.
	void SaveMe()
	{
		HidePanel();
		CarParkGameRule rule = CarParkGameRule.single;
		rule.isFail = false;
		TimeManager.scale = 1;
		if (rule.time <= 0)
			rule.time = rule.MaxTime;
		RMCRealisticMotorcycleController bike = rule.userCar;
		if (!bike.gameObject.activeSelf)
		{
			bike.transform.position = rule.currentCarPosition.position;
			bike.transform.rotation = rule.currentCarPosition.rotation;
			bike.GetRigid.isKinematic = false;
			bike.GetRigid.velocity = Vector3.zero;
			bike.gameObject.SetActive(true);
			rule.followCamera.target = bike.transform.FindChild("CameraTarget");
			if (rule.loadpassager)
			{
				DestroyImmediate(rule.userCarDriverAnimator.currentPassager.gameObject);
				rule.SetPassagerSeatState2();
			}
		}
		bike.canControl = true;
	}
}
