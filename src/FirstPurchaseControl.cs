/*
 * Owns the data and paging for the first-purchase shop page. GetDatas fills carDatas and scenes in
 * key order. Every child FirstPurchaseButtonStateCheck, wired in by GetStateCheckItems, reads
 * those lists by index, so CheckState reloads them before asking each child to refresh. The reward
 * methods unlock the item at a given index and post refresh notifications. OnLeft, OnRight and
 * FreshStepButton keep selectType1's page in range and tint the arrows.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;

public class FirstPurchaseControl : MonoBehaviour
{
    public SelectType1 selectType1;
    public Button leftButton, rightButton;
    public List<GDECarData> carDatas = new List<GDECarData>();
    public List<GDESceneDataData> scenes = new List<GDESceneDataData>();

    public List<FirstPurchaseButtonStateCheck> requireCheckItems = new List<FirstPurchaseButtonStateCheck>();
    /// <summary>
    /// Run from the inspector context menu. It replaces the list with every state-check component
    /// under this object and points each one back here, which their lookups need.
    /// </summary>
    [ContextMenu("GetStateCheckItems")]
    public void GetStateCheckItems()
    {
        requireCheckItems.Clear();
        requireCheckItems.AddRange(gameObject.GetComponentsInChildren<FirstPurchaseButtonStateCheck>());
        for (int i = 0; i < requireCheckItems.Count; i++)
        {
            requireCheckItems[i].firstPurchaseControl = this;
        }
    }

    // 刷新ui时最好用的一个方法(读档后)
    public void CheckState()
    {
        GetDatas();
        for (int i = 0; i < requireCheckItems.Count; i++)
        {
            requireCheckItems[i].CheckState();
        }
    }

    /// 获取汽车和地图的数据
    public void GetDatas()
    {
        carDatas.Clear();
        scenes.Clear();
        // A Garage in the scene supplies its own car list, so indices then follow that list.
        // Otherwise cars are read from the data dictionary in the order of the Car schema keys.
        if (FindObjectOfType<Garage>() != null)
            carDatas.AddRange(FindObjectOfType<Garage>().cars);
        else
        {
            List<string> keys = Main.Sington().GetKeysBySchema("Car");
            for (int i = 0; i < keys.Count; i++)
            {
                GDECarData car;
                GDEDataManager.DataDictionary.TryGetCustom(keys[i], out car);
                carDatas.Add(car);
            }
        }

        List<string> keysScene = Main.Sington().GetKeysBySchema("SceneData");
        for (int i = 0; i < keysScene.Count; i++)
        {
            GDESceneDataData scene;
            GDEDataManager.DataDictionary.TryGetCustom(keysScene[i], out scene);
            scenes.Add(scene);
        }
    }


    //通过序号获取汽车
    public GDECarData GetCarData(int number)
    {
        // Throws if number is not below the count loaded by the last GetDatas.
        return carDatas[number];
    }

    //通过序号获取地图
    public GDESceneDataData GetMapData(int number)
    {
        return scenes[number];
    }


    void Start()
    {
        CheckState();
    }
    void OnEnable()
    {
        // Listeners added here are removed in OnDisable, so toggling the object does not stack
        // duplicate handlers.
        leftButton.onClick.AddListener(OnLeft);
        rightButton.onClick.AddListener(OnRight);
        FreshStepButton();
    }

    void OnDisable()
    {
        leftButton.onClick.RemoveListener(OnLeft);
        rightButton.onClick.RemoveListener(OnRight);
    }

    //给钱
    public void CashReward(int number)
    {
        Main.Sington().GetUserData().money += number;
    }

    //给汽车
    public void CarReward(int number)
    {
        // With a Garage, its car is unlocked and a FreashPage notification is posted. Without one,
        // the flag is set on the car fetched from the data dictionary and nothing is posted.
        if (FindObjectOfType<Garage>() != null)
        {
            FindObjectOfType<Garage>().cars[number].isunlcok = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");

        }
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

            cars[number].isunlcok = true;
        }
    }

    //给地图
    public void MapReward(int number)
    {
        // This local list shadows the scenes field; the field itself is not touched here.
        List<GDESceneDataData> scenes = new List<GDESceneDataData>();
        List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
        for (int i = 0; i < keys.Count; i++)
        {
            GDESceneDataData scene;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out scene);
            scenes.Add(scene);
        }
        scenes[number].isunlcok = true;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashScene");
        Debug.Log(scenes[number].sceneName+"---->>"+ scenes[number].isunlcok);

    }

    public void OnLeft()
    {

        if (selectType1.nowPage > 0)
        {
            selectType1.nowPage--;
        }
        FreshStepButton();
    }

    public void OnRight()
    {
        // With maxPage 3, pages run 0 to 2. From page 2 the index stays put and only the tint is
        // refreshed.
        if (selectType1.nowPage < selectType1.maxPage - 1)
        {
            selectType1.nowPage++;
        }
        FreshStepButton();
    }
    public void FreshStepButton()
    {
        // An arrow is white when a step that way is possible and black at the end of the range.
        // With nowPage 0 and maxPage 1, both arrows are black.
        if (selectType1.nowPage > 0)
        {
            leftButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            leftButton.GetComponent<Image>().color = Color.black;
        }
        if (selectType1.nowPage < selectType1.maxPage - 1)
        {
            rightButton.GetComponent<Image>().color = Color.white;

        }
        else
        {
            rightButton.GetComponent<Image>().color = Color.black;
        }
    }

}
