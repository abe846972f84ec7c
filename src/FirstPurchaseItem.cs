/*
 * Runs one buyable shop entry: a click bills purchaseId through ZallalinSDK. On BuySucceeded it
 * fires the inspector events, refreshes its state check and, for outlet-panel entries, shows a tip
 * popup half a second later. When that popup hides, a second delayed step plays the item animation
 * and re-checks the state. showedItemAniamtor is a one-shot flag, cleared whenever the popup is
 * shown or handed off to FirstPurchaseSingleton. RefreshCarStateInPurchase and its two lookups set
 * the mask and button from the unlock flag of the car or map at num.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using eeGames.Widget;
using GameDataEditor;

public class FirstPurchaseItem : ZallalinComponent
{

    public string purchaseId = string.Empty;
    public bool removeAds = true;
    public bool isOutletPanel;
    public float price;
    public Image icon;
    public Text addText;
    public Text priceText;
    public GameObject buttonMask;
    public GameObject buyButton;
    public UnityEvent purchaseReward = new UnityEvent();
    public UnityEvent ItemAniamtionInitEvenet = new UnityEvent();
    public UnityEvent ItemAniamtionEvenet = new UnityEvent();
    public bool isCar;
    public int num;
    public bool showedItemAniamtor;
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnPurchase);
    }

    public void OnPurchase()
    {
        // While the first-purchase reward is not yet taken, the popup is handed to
        // FirstPurchaseSingleton as a deferred action and the flag is cleared. The
        // ShowItemAniamtor call in BuySucceeded then does nothing.
        if (showedItemAniamtor && !FirstPurchaseSingleton.instance.FirstPurchaseReward)
        {
            showedItemAniamtor = false;
            FirstPurchaseSingleton.instance.actionAfterFirstRewardTip = ShowItemAniamtorWithoutCheck;
        }
        ZallalinSDK.Instance().BillItem(this, purchaseId);

    }
    void OnEnable()
    {

    }

    /// <summary>
    /// 购买完成
    /// </summary>
    public override void BuySucceeded()
    {
        Debug.Log(this.gameObject.name + "-> purchased _> Removead : " + removeAds);
        // The init event and reward event run before the state check, so the check can see any
        // unlock the reward event makes.
        if (ItemAniamtionInitEvenet != null)
        {
            ItemAniamtionInitEvenet.Invoke();
        }

        if (purchaseReward != null)
        {
            purchaseReward.Invoke();
        }

        if (!isOutletPanel && GetComponent<FirstPurchaseButtonStateCheck>() != null)
        {
            //如果是汽车物品开关
            GetComponent<FirstPurchaseButtonStateCheck>().CheckState();
        }

        ShowItemAniamtor();
    }

    /// <summary>
    //显示购买物品的弹窗
    /// </summary>
    public void ShowItemAniamtor()
    {
        if (!showedItemAniamtor)
            return;

        ShowItemAniamtorWithoutCheck();
    }

    /// <summary>
    /// 展示物品获取界面(无检查)
    /// </summary>
    [ContextMenu("ShowItemAniamtorWithoutCheck")]
    public void ShowItemAniamtorWithoutCheck()
    {
        DOVirtual.DelayedCall(0.5f, delegate { ShowItemAniamtorWithoutDelay(); });

    }

    /// <summary>
    /// 展示物品获取界面(无延时版本)
    /// </summary>
    void ShowItemAniamtorWithoutDelay()
    {
        //如果是汽车物品开关就跳过
        if (!isOutletPanel)
            return;

        // Clearing the flag here keeps a later ShowItemAniamtor from showing the popup again.
        showedItemAniamtor = false;
        WidgetManager.Instance.Push(WidgetName.OutletsTipPanel, true, true, false, false);
        ItemsTipW tipW = WidgetManager.Instance.GetWidget(WidgetName.OutletsTipPanel) as ItemsTipW;
        tipW.SetIcons(new Sprite[] { icon.sprite });
        // The listener is added on each show and runs AniamtorAfterTip when the popup hides.
        tipW.OnHide.AddListener(AniamtorAfterTip);
    }

    /// <summary>
    /// meiju tietu动画
    /// </summary>
    [ContextMenu("AniamtorAfterTip")]
    void AniamtorAfterTip()
    {
        if (ItemAniamtionEvenet != null)
        {
            DOVirtual.DelayedCall(1f, delegate
            {
                ItemAniamtionEvenet.Invoke();
                // Needs a FirstPurchaseButtonStateCheck on the same object.
                GetComponent<FirstPurchaseButtonStateCheck>().CheckState();
            });

        }
    }
    //刷新遮罩的状态
    public void RefreshCarStateInPurchase()
    {
        // Does nothing without a buttonMask. An unlocked item shows the mask, disables the Button
        // and hides buyButton; a locked one gets the reverse.
        if (buttonMask != null)
        {
            if (isCar)
            {
                bool isUnlcok = GetCarIsUnlock(num);
                buttonMask.SetActive(isUnlcok);
                gameObject.GetComponent<Button>().enabled = !isUnlcok;
                buyButton.SetActive(!isUnlcok);
            }
            else
            {
                bool isUnlcok = GetMapIsUnlock(num);
                buttonMask.SetActive(isUnlcok);
                gameObject.GetComponent<Button>().enabled = !isUnlcok;
                buyButton.SetActive(!isUnlcok);
            }

        }
    }

    /// 通过序号获取汽车是否解锁
    public bool GetCarIsUnlock(int number)
    {

        // Indexes the Garage car list when a Garage exists, and otherwise a list built in Car
        // schema key order. number must be below that list's count.
        if (FindObjectOfType<Garage>() != null)
            return FindObjectOfType<Garage>().cars[number].isunlcok;
        else
        {
            List<GDECarData> cars = new List<GDECarData>();
            List<string> keys = Main.Sington().GetKeysBySchema("Car");
            for (int i = 0; i < keys.Count; i++)
            {
                GDECarData car;
                GDEDataManager.DataDictionary.TryGetCustom(keys[i], out car);
                cars.Add(car);
            }

            return cars[number].isunlcok;
        }
    }

    /// 通过序号获取地图是否解锁
    public bool GetMapIsUnlock(int number)
    {
        List<GDESceneDataData> scenes = new List<GDESceneDataData>();
        List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
        for (int i = 0; i < keys.Count; i++)
        {
            GDESceneDataData scene;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out scene);
            scenes.Add(scene);
        }
        return scenes[number].isunlcok;
    }

}
