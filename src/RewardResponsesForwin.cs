/*
 * Adds coin rewards to the user data from Main.Sington and animates the reward on screen.
 * CoinReward only adds money. CoinRewardWithCountAnim adds a fixed count and, once the fly-text
 * animation ends, counts timeText and totalText up by that count. CoinRewardWithAnim adds the
 * amount shown in timeText and counts both texts up by that amount times pesent. During the
 * count-up TimeManager.scale is set to 1 and restored by the coroutine callbacks, and the
 * totalText callback deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardResponsesForwin : MonoBehaviour
{
    public GameObject MoneyImage;
    public Text timeText;
    public Text FlyText;
    public Text totalText;
    // Use this for initialization
    void Start()
    {
        if (FlyText != null)
        {
            FlyText.gameObject.SetActive(false);
        }
    }


    public void CoinReward(int coin)
    {
        Main.Sington().GetUserData().money += coin;
    }

    public void CoinRewardWithCountAnim(int count)
    {
        // timeText must hold an integer; it is the starting value for its count-up.
        int reward = int.Parse(timeText.text);
        Main.Sington().GetUserData().money += count;
        if (FlyText != null)
        {
            FlyText.text = "+"+count.ToString();
        }
        if(MoneyImage!=null)
        {
            MoneyImage.GetComponent<UITween>().SetShow();
            MoneyImage.GetComponent<UITween>().Hide();
            // hideAniMoney deactivates the money image 0.4 seconds later.
            Invoke("hideAniMoney", 0.4f);
        }
        if (FlyText != null)
        {
            FlyText.GetComponent<GetRewardAnim>().PlayAnim();
            // The count-up waits for the fly text's animTime; when that delayed call completes,
            // this object is scaled to zero.
            DOVirtual.DelayedCall(FlyText.GetComponent<GetRewardAnim>().animTime, () =>
            {
                if (timeText != null)
                {
                    MasterAudio.PlaySound("GetReward");
                    // The current scale is captured before forcing it to 1, so both callbacks can
                    // put it back.
                    float _timeScale = TimeManager.scale;
                    TimeManager.scale = 1f;
                    StartCoroutine(DoAnim(timeText, reward, reward+count, 1f, () => { TimeManager.scale = _timeScale; }));
                    StartCoroutine(DoAnim(totalText, int.Parse(totalText.text), int.Parse(totalText.text) + count, 1f, () => { TimeManager.scale = _timeScale; gameObject.SetActive(false); }));
                }
            }
            ).OnComplete(()=> { gameObject.transform.localScale = Vector3.zero; });
        }
    }

    public void CoinRewardWithAnim(float pesent = 1)
    {
        int timecount = int.Parse(timeText.text);
        Main.Sington().GetUserData().money += timecount;
        if (FlyText != null)
        {
            FlyText.text ="+"+timeText.text;
        }

        if (MoneyImage != null)
        {

            MoneyImage.GetComponent<UITween>().SetShow();
            MoneyImage.GetComponent<UITween>().Hide();
            Invoke("hideAniMoney", 0.4f);
        }
        if (timeText != null)
        {
            MasterAudio.PlaySound("GetReward");
            float _timeScale = TimeManager.scale;
            TimeManager.scale = 1f;
            // With timeText showing 50 and pesent 1, 50 coins are added and the text counts from
            // 50 to 100.
            StartCoroutine(DoAnim(timeText, timecount, (int)(timecount + timecount * pesent), 1f,()=> { TimeManager.scale = _timeScale; }));
            StartCoroutine(DoAnim(totalText, int.Parse(totalText.text), (int)(int.Parse(totalText.text) + timecount*pesent), 1f, () => { TimeManager.scale = _timeScale; gameObject.SetActive(false); }));
        }
    }
    public void hideAniMoney()
    {
        MoneyImage.SetActive(false);
    }
    /// <summary>
    /// 数字变化动画
    /// </summary>
    /// <param name="numberText">数字所在的Text</param>
    /// <param name="from">数字起始数</param>
    /// <param name="to">数字目标值</param>
    /// <param name="time">动画时间（秒）</param>
    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, System.Action callback = null)
    {
        float timer = 0;
        // The shown value starts from the text's current number rather than from, and grows by the
        // elapsed fraction of time times (to - from); with text 40, from 40, to 60 and time 1, it
        // shows 50 at half a second.
        int target = int.Parse(numberText.text);
        while (timer <= time)
        {
            Debug.Log("DoAnim");
            timer += Time.deltaTime;
            numberText.text = ((int)(target + (timer / time) * (to - from))).ToString();
            yield return null;
        }
        // The last loop pass can stop short of or pass the target, so the exact value is written
        // before the callback runs.
        numberText.text = to.ToString();
        if (callback != null)
        {
            callback();
        }
    }

}
