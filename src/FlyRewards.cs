/*
 * Picks one of several reward callbacks at random, in proportion to their weights, and plays a
 * reward pop-up animation. SetActionList stores the callbacks and adds up their weights.
 * GetRandomAction draws a number up to that total, walks the running sum of weights to choose one
 * entry, and runs it through ExecuteAction. PlayRewardAnim is static: it shows a GetRewardAnim and
 * gives it a callback that updates the text, scales the object up, hides it and then calls the
 * caller's action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using UnityEngine.Events;
using DG.Tweening;

public class FlyRewards: MonoBehaviour{
    #region ==========SryWrapper==========
    public class ActionConfigure {
        public UnityAction action;
        public float weight;

        public ActionConfigure(UnityAction action, float weight) {
            this.action = action;
            this.weight = weight;
        }
    }

    public UnityAction action;
    public ActionConfigure[] actionList;
    /// <summary>
    /// Upper bound of the random draw; Awake and SetActionList both add weights into it.
    /// </summary>
    public float defalutWeightSum = 0f;

    void Awake() {
        if (actionList != null) {
            for (int i = 0; i < actionList.Length; i++) {
                defalutWeightSum += actionList[i].weight;
            }
        }
    }

    public void SetActionList(ActionConfigure[] actionList) {
        this.actionList = actionList;
        for (int i = 0; i < actionList.Length; i++) {
            defalutWeightSum += actionList[i].weight;
        }
    }

    public void GetRandomAction(){
        if (actionList.Length > 0)
        {
            // With weights 40, 25, 20, 10 and 5 summing to 100, a draw of 70 passes running sums
            // of 40 and 65 and stops at 85, so the third entry runs.
            float randomWeight = UnityEngine.Random.Range(0f, defalutWeightSum);
            float weightSum = 0f;
            for (int i = 0; i < actionList.Length; i++)
            {
                weightSum += actionList[i].weight;
                if (weightSum >= randomWeight)
                {
                    ExecuteAction(actionList[i].action);
                    break;
                }
            }
        }
    }
    #endregion

    public static void PlayRewardAnim(int reward, Text rewardText, GetRewardAnim rewardAnim, Action action = null) {
        rewardAnim.transform.localEulerAngles = Vector3.zero;
        ToggleOjectActive<GetRewardAnim>(rewardAnim, true);

        // Nothing in this callback runs until the animation object invokes OnComplet.
        UnityAction onComplet = delegate() {
            if(rewardText!=null)
                rewardText.text = "+" + reward;
            
            AudioManager.PlayClickBtn();
            // The object grows to three times its scale over five seconds before it is hidden and
            // the caller's action runs.
            rewardAnim.transform.DOScale(3, 5f).OnComplete(() => {
                ToggleOjectActive<GetRewardAnim>(rewardAnim, false);
                if (action != null)
                    action();
            });
        };
        rewardAnim.OnComplet = onComplet;
    }

    public static void ToggleOjectActive<T>(T obj,bool flag) where T:Component{
        // A null object is skipped, and SetActive is called only when the state actually changes.
        if (obj != null && obj.gameObject.activeSelf != flag)
        {
            obj.gameObject.SetActive(flag);
        }
    }

    #region ==========自定义函数执行器===========
    public void ExecuteAction(int id) {
        // Ids outside the array are ignored.
        if (0 <= id && id < actionList.Length) {
            ExecuteAction(actionList[id].action);
        } 
    }
    void ExecuteAction(UnityAction action){
        if(action!=null)
            action();
    }
    #endregion
}
