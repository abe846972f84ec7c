/*
 * Fills the shop entries under this object from five inspector lists matched by index.
 * GetCashButtons gathers the entries, then FillInfos writes each entry's purchase key, price,
 * price label, icon and header text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FirstPurchaseFill : MonoBehaviour
{

    //存放(所有的购买元素,出口网前先火车弹窗后发礼包专用 或出口网前火车专用)
    public List<FirstPurchaseItem> cashButtons = new List<FirstPurchaseItem>();

    //物品次序对应的icon
    public List<Sprite> cashButtonsIcons = new List<Sprite>();

    //将购买的消息key
    public List<string> itemsPurchaseKey = new List<string>();

    //对应的金额
    public List<float> itemsPurchasePrice = new List<float>();

    //对应的特殊物品名称
    public List<string> headerInfo = new List<string>();

    [ContextMenu("GetCashButtons")]
    public void GetCashButtons()
    {
        cashButtons.Clear();
        cashButtons.AddRange(gameObject.GetComponentsInChildren<FirstPurchaseItem>());
        if (cashButtons.Count > 0)
        {
            // Sorting by sibling index makes list order follow the entries' order among their
            // siblings, which is the order the parallel lists are indexed by.
            cashButtons.Sort((FirstPurchaseItem a, FirstPurchaseItem b) => { return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex(); });
        }
    }

    [ContextMenu("FillInfos")]
    public void FillInfos()
    {
        // Each of the five lists must hold at least as many entries as cashButtons, or indexing
        // throws.
        for (int i = 0; i < cashButtons.Count; i++)
        {
            cashButtons[i].purchaseId = itemsPurchaseKey[i];
            cashButtons[i].price = itemsPurchasePrice[i];
            // The f2 format always gives two decimals, so 4.5 shows as $4.50.
            cashButtons[i].priceText.text = "$" + itemsPurchasePrice[i].ToString("f2");
            cashButtons[i].icon.sprite = cashButtonsIcons[i];
            cashButtons[i].icon.SetNativeSize();
            cashButtons[i].addText.text = headerInfo[i];
        }
    }
}
