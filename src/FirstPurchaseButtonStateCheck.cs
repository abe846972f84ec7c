/*
 * Locks down a shop entry once the car or map it sells is unlocked. It looks up the item by index
 * through the linked FirstPurchaseControl, which must have loaded its lists first. It then hides
 * the buy button and special badge, disables the Button and shows a mask. Locked entries are left
 * untouched, so this only ever moves an entry toward the bought look.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DG.Tweening;
using eeGames.Widget;


public class FirstPurchaseButtonStateCheck : MonoBehaviour
{
    public enum PurchaseType
    {
        Car,
        Map
    }

    //每个prefab放一个,会自动填充对应的自身脚本
    public FirstPurchaseControl firstPurchaseControl;

    //商品类型,汽车,地图
    public PurchaseType type;

    //对应商品的序号
    public int number;

    // Use this for initialization
    void Start()
    {

    }
    //检查颜色和状态,用于一切刷新ui的地方
    public void CheckState()
    {
        if (type == PurchaseType.Car)
        {
            // number is a position in FirstPurchaseControl's car or map list, so it must be below
            // the count that list was loaded with.
            if (GetCarData(number).isunlcok)
            {
                transform.FindChild("BuyButton").gameObject.SetActive(false);
                GetComponent<Button>().enabled = false;
                transform.FindChild("Special").gameObject.SetActive(false);
                // Needs a FirstPurchaseItem on the same object. Outlet-panel entries do not
                // activate mask; instead their Mask child is scaled to one after a one second
                // delay.
                if (!gameObject.GetComponent<FirstPurchaseItem>().isOutletPanel)
                    transform.FindChild("mask").gameObject.SetActive(true);
                else
                    DOVirtual.DelayedCall(1f, delegate { transform.FindChild("Mask").transform.localScale = Vector3.one; });
            }
        }
        else if (type == PurchaseType.Map)
            if (GetMapData(number).isunlcok)
            {
                GetComponent<Button>().enabled = false;
                transform.FindChild("BuyButton").gameObject.SetActive(false);
                transform.FindChild("Special").gameObject.SetActive(false);

                if (!gameObject.GetComponent<FirstPurchaseItem>().isOutletPanel)
                    transform.FindChild("mask").gameObject.SetActive(true);
                else
                    DOVirtual.DelayedCall(1f, delegate { transform.FindChild("Mask").transform.localScale = Vector3.one; });
            }
    }

    /// 通过序号获取汽车元数据
    public GDECarData GetCarData(int number)
    {
        return firstPurchaseControl.GetCarData(number);

    }

    /// 通过序号获取地图元数据
    public GDESceneDataData GetMapData(int number)
    {
        return firstPurchaseControl.GetMapData(number);
    }

}
