/*
 * Builds a demo reward table and the rewards it can grant. On the first Start it hides the four
 * reward animations and registers five weighted callbacks with FlyRewards: three coin amounts and
 * two gas amounts, with weights summing to 100. Each reward first shows a dialog. The dialog's
 * callback then plays the matching animation, and the money or gas is granted only after that
 * animation finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FlyRewardsDemo : MonoBehaviour {
    public FlyRewards FlyRewardsAciton;
    public Text moneyRewardText;
    public GetRewardAnim moneyRewarAnim;
    public Text goldRewardText;
    public GetRewardAnim goldRewarAnim;
    public Text hpRewardText;
    public GetRewardAnim hpRewarAnim;
    public Text oilRewardText;
    public GetRewardAnim oilRewarAnim;

    /// <summary>
    /// Guards InitGiftRewardActions so the table is built and registered only once.
    /// </summary>
    bool InitRewardFlag = false;

	// Use this for initialization
	void Start () {
        InitGiftRewardActions();
	}

    public void InitGetRewardAnimItems() {
        ToggleOjectActive<GetRewardAnim>(moneyRewarAnim, false);
        ToggleOjectActive<GetRewardAnim>(goldRewarAnim, false);
        ToggleOjectActive<GetRewardAnim>(hpRewarAnim, false);
        ToggleOjectActive<GetRewardAnim>(oilRewarAnim, false);
    }

    public void InitGiftRewardActions() {
        if (InitRewardFlag)
            return;
        InitRewardFlag = true;

        // Hiding the animations first keeps them out of view until a reward plays one.
        InitGetRewardAnimItems();


        List<FlyRewards.ActionConfigure> rewardConfigList = new List<FlyRewards.ActionConfigure>();

        //添加奖金
        rewardConfigList.Add(new FlyRewards.ActionConfigure(delegate () {
            // Weights are relative: of the five here, which total 100, this entry takes 40.
            AddMoney(2000);
        }, 40f));
        //添加奖金
        rewardConfigList.Add(new FlyRewards.ActionConfigure(delegate () {
            AddMoney(4000);
        }, 25f));
        //添加奖金
        rewardConfigList.Add(new FlyRewards.ActionConfigure(delegate () {
            AddMoney(6000);
        }, 20f));
        rewardConfigList.Add(new FlyRewards.ActionConfigure(delegate () {
            GasReward();
        }, 10f));
        rewardConfigList.Add(new FlyRewards.ActionConfigure(delegate () {
            GasReward(100);
        }, 5f));

        FlyRewardsAciton.SetActionList(rewardConfigList.ToArray());
    }
    public void temp() {
       
    }

    public void AddMoney(int count) {
        GetComponent<FlyRewardControl>().dialogPanel_FlyReward.ShowInfo("You got <color=green>"+count+"</color> coins.", delegate () {
            //播放动画
            FlyRewards.PlayRewardAnim(count,moneyRewardText, moneyRewarAnim, delegate() {
                // Money is credited in the animation's completion callback, so it arrives only
                // after the pop-up has finished.
                Main.Sington().GetUserData().money += count;
                MasterAudio.PlaySound("buy");
            });
        }, true, null, null, null);
    }

    public static void ToggleOjectActive<T>(T obj, bool flag) where T : Component {
        if (obj != null && obj.gameObject.activeSelf != flag) {
            obj.gameObject.SetActive(flag);
        }
    }

    public void GasReward(float pesent = 60) {
        GetComponent<FlyRewardControl>().dialogPanel_FlyReward.ShowInfo("You got <color=green>" + pesent + "</color> % Gas.", delegate () {
            //播放动画
            FlyRewards.PlayRewardAnim((int)pesent, oilRewardText, oilRewarAnim, delegate () {
                // The percent becomes a fraction here, so the default of 60 passes 0.6.
                CarParkGameRule.single.Addtimepesent(pesent / 100);
            });
        }, true, null, null, null);

    }
}
