using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number on a Text, kept fresh by DoUpdate while the object is enabled.
/// </summary>
public abstract class NumberShowWithAnim : MonoBehaviour
{
    public Text numberText;

    public virtual void OnEnable()
    {
        StartCoroutine(DoUpdate());
    }

    public virtual void OnDisable()
    {
        StopAllCoroutines();
    }

    public abstract IEnumerator DoUpdate();

    public void FreashCoins(int number)
    {
        numberText.text = string.Empty + number;
    }
}
