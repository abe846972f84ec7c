/*
 * Credits coins to Main's user data and plays the reward presentation: a "+X" popup driven by
 * GetRewardAnim, then, once that animation's length has passed, sounds and count-ups on the target
 * number texts. The count-ups run in DoAnim. When one ends, the panel either deactivates itself
 * (isInGame) or, 0.1 s later, hides the ad button of the WatchAdGetReward on the same object. The
 * three entry points differ in where the amount comes from, when it is credited and how far the
 * texts count.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 奖励响应测试
/// </summary>
public class RewardResponses : MonoBehaviour
{
    //addMoney添加奖励金
    public GameObject cashAnim;
    public Text cashAnimText;
    public Text TargetText;
    public Text TargetTotalText;
    public Text TargetMultiText;

    public bool isInGame;

    // 开始设置无效
    void Start()
    {
        if (cashAnim != null)
        {
            cashAnim.SetActive(false);
        }
    }

    //获得金币奖励
    public void CoinReward(int coin)
    {
        // Without both the popup and its text, the coins are credited at once with no animation
        // (else branch).
        if (cashAnimText != null && cashAnim != null)
        {
            //奖励动画显示赚到的金钱 +X
            cashAnimText.text = "+" + coin.ToString();
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, delegate
            {
                MasterAudio.PlaySound("Buy");
                // In this method the money is added only when the delayed call fires; the other
                // two credit before animating.
                Main.Sington().GetUserData().money += coin;
                //每日狂赚播放出结算2倍的表现
                if (TargetTotalText != null)
                {
                    // The total text must hold an integer such as "120"; any other text makes
                    // int.Parse throw.
                    int target = int.Parse(TargetTotalText.text);
                    StartCoroutine(DoAnim(TargetTotalText, target, target + coin, 1, delegate
                   {
                            //播放完成
                            if (isInGame)
                           {
                                //关闭结算页
                                transform.gameObject.SetActive(false);
                           }
                           else
                           {
                               DOVirtual.DelayedCall(0.1f, delegate
                               {
                                   transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
                               });
                           }
                   }));
                }
            });
        }
        else
        {

            Main.Sington().GetUserData().money += coin;
            MasterAudio.PlaySound("Buy");
        }
    }
    /// <summary>
    /// 比例增长
    /// </summary>
    /// <param name="pesent"></param>
    public void CoinRewardWithAnim(float pesent = 1)
    {
        //奖励动画显示赚到的金钱 +X
        int reward = int.Parse(TargetText.text);
        Main.Sington().GetUserData().money += reward;
        if (cashAnimText != null)
        {
            cashAnimText.text = "+" + TargetText.text;
        }

        if (cashAnim != null)
        {
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();

            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, delegate
            {
                MasterAudio.PlaySound("Buy");
                if (TargetText != null)
                {
                    MasterAudio.PlaySound("GetReward");

                    // Counts from reward to reward + reward × pesent, truncated: 100 with the
                    // default pesent 1 ends at 200.
                    StartCoroutine(DoAnim(TargetText, reward, (int)(reward + reward * pesent), 1, delegate
                    {
                        //播放完成
                        if (isInGame)
                        {
                            //关闭结算页
                            transform.gameObject.SetActive(false);
                        }
                        else
                        {
                            DOVirtual.DelayedCall(0.1f, delegate
                            {
                                transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
                            });
                        }
                    }));
                }


                //每日狂赚播放出结算2倍的表现
                if (TargetTotalText != null)
                {
                    int target = int.Parse(TargetTotalText.text);
                    // Grows the total by reward × pesent, truncated to int: reward 100 at 1.5 adds
                    // 150.
                    StartCoroutine(DoAnim(TargetTotalText, target, (int)(target + reward * pesent), 1, delegate
                    {
                        //播放完成
                        if (isInGame)
                        {
                            //关闭结算页
                            transform.gameObject.SetActive(false);
                        }
                        else
                        {
                            DOVirtual.DelayedCall(0.1f, delegate
                            {
                                transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
                            });
                        }
                    }));
                }

                //广告界面专属2倍展示
                if (TargetMultiText != null)
                {
                    // Drops the first character, the "x" prefix, and doubles the rest, so "x2"
                    // becomes "x4".
                    int target = int.Parse(TargetMultiText.text.Remove(0, 1));
                    TargetMultiText.text = "x" + (2 * target).ToString();
                }
            });
        }
    }

    /// <summary>
    /// Gives the same presentation for a given amount, but both count-ups start from the texts'
    /// current values and always end by hiding the ad button regardless of isInGame. The chained
    /// OnComplete hides the panel by zero scale.
    /// </summary>
    public void CoinRewardWithAnim_4000Cash(int _cash = 4000)
    {
        //奖励动画显示赚到的金钱 +X
        int reward = _cash;
        Main.Sington().GetUserData().money += reward;
        if (cashAnimText != null)
        {
            cashAnimText.text = "+" + reward.ToString();
        }

        if (cashAnim != null)
        {
            cashAnim.GetComponent<GetRewardAnim>().PlayAnim();

            DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, delegate
            {
                MasterAudio.PlaySound("Buy");
                if (TargetText != null)
                {
                    int target = int.Parse(TargetText.text);
                    MasterAudio.PlaySound("GetReward");

                    StartCoroutine(DoAnim(TargetText, target, target + reward, 1, delegate
                    {
                        DOVirtual.DelayedCall(0.1f, delegate
                        {
                            transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
                        });
                    }));
                }


                //每日狂赚播放出结算2倍的表现
                if (TargetTotalText != null)
                {
                    int target = int.Parse(TargetTotalText.text);
                    StartCoroutine(DoAnim(TargetTotalText, target, target + reward, 1, delegate
                    {
                        DOVirtual.DelayedCall(0.1f, delegate
                        {
                            transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);
                        });
                    }));
                }

                //广告界面专属2倍展示
                if (TargetMultiText != null)
                {
                    int target = int.Parse(TargetMultiText.text.Remove(0, 1));
                    TargetMultiText.text = "x" + (2 * target).ToString();
                }
            }).OnComplete(delegate
            {
                gameObject.transform.localScale = Vector3.zero;
            });
        }
    }



    public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, System.Action callback = null)
    {
        var timer = 0f;
        while (timer <= time)
        {
            // Uses Time.unscaledDeltaTime when TimeManager.scale is 0, so in that case the
            // count-up does not depend on Time.timeScale.
            if (TimeManager.scale == 0)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }

            // Linear and truncated: from 100 to 200 over 1 s shows 150 at 0.5 s. The last frame
            // can pass to slightly, since timer may exceed time, and the assignment after the loop
            // writes the exact value before the callback runs.
            numberText.text = ((int)(from + timer / time * (to - from))).ToString();

            yield return null;
        }
        numberText.text = to.ToString();

        if (callback != null)
        {
            callback();
        }
    }
}
