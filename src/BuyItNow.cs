/*
 * Requests purchase of the garage's current car; in BuySucceeded it unlocks that car, optionally
 * all its equipment, then refreshes the garage page.
 */
using UnityEngine;

public class BuyItNow : ZallalinComponent {
	public Garage garageControl;
	public BuyItNow () {
	}
	public void OnPurchaseMoto () {
		Debug.Log(garageControl.GetNowCar().buyItNowKey);
		ZallalinSDK.Instance().BillItem(this, garageControl.GetNowCar().buyItNowKey);//重点:发出购买请求
	}
	//收到购买的回调
	public override void BuySucceeded () {
		// Unlocks whichever car is current now, so the selection must not change between the
		// request and this callback.
		garageControl.GetNowCar().isunlcok = true;
		if (garageControl.removeAdWithPurchaseMoto){
		}
		if (garageControl.unlockAllEquipmentWithPurchaseMoto){
			garageControl.UnlockNowCarAllEquipment();//解锁所有这辆摩托的升级
		}
		garageControl.FreashPage();
	}
}
