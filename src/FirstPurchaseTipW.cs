/*
 * Extends ItemsTipW for the first-purchase bundle. PlayItemAnim resets the reward animations and
 * coin particles before running the base animation. GetReward grants coinNumber money and a car,
 * then posts FreashPage.
 */
using UnityEngine;
using DG.Tweening;
using eeGames.Widget;
using UnityEngine.UI;
using GameDataEditor;
using System.Collections.Generic;

/// <summary>
/// Tip widget for the first-purchase bundle. Hiding it, which finishing its item animation also
/// does, calls GetReward.
/// </summary>
public class FirstPurchaseTipW : ItemsTipW
{
    //区分动画
    public GetRewardAnim[] anims;

    //金币
    public GameObject[] particl;

    public int coinNumber = 100000;
    public List<GDECarData> cars = new List<GDECarData>();
    protected override void Start()
    {
        // The reward handler is subscribed before base.Start runs.
        OnHide.AddListener(GetReward);
        base.Start();
    }
    //飞金币
    protected override void PlayItemAnim()
    {
        for (int i = 0; i < anims.Length; i++)
        {
            // PlayAnim is started on each animation before its object is deactivated.
            anims[i].PlayAnim();
            anims[i].gameObject.SetActive(false);

        }
        for (int i = 0; i < particl.Length; i++)
        {
            particl[i].SetActive(false);
        }

        base.PlayItemAnim();
    }
    protected override void PlayItemAnimFinish()
    {
        base.PlayItemAnimFinish();

    }
    //领取首充奖励
    public void GetReward()
    {
        Main.Sington().GetUserData().money += coinNumber;
        // With a Garage, its firstPurchaseReward call grants the car. Otherwise the car at index 7
        // in Car schema key order is unlocked, which needs at least eight keys.
        if (FindObjectOfType<Garage>() != null)
        {
            FindObjectOfType<Garage>().firstPurchaseReward();
        }
        else
        {
            List<string> keys = Main.Sington().GetKeysBySchema("Car");
            for (int i = 0; i < keys.Count; i++)
            {
                GDECarData car;
                GDEDataManager.DataDictionary.TryGetCustom(keys[i], out car);
                cars.Add(car);
            }
            cars[7].isunlcok = true;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");


    }
}
