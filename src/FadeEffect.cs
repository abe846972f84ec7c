using UnityEngine;
using System.Collections;

/// <summary>
/// A black screen fade in real time (the black is art): darkens over the given seconds, then, once
/// dark, sends the named method to the target, holds, and clears again.
/// </summary>
public class FadeEffect : MonoBehaviour
{
	public static void DoFade(float duration, GameObject target, string method, float hold = 0f)
	{
		FadeEffect fade = new GameObject("FadeEffect").AddComponent<FadeEffect>();
		fade.StartCoroutine(fade.Fade(duration, target, method, hold));
	}

	IEnumerator Fade(float duration, GameObject target, string method, float hold)
	{
		for (float t = 0; t < duration; t += Time.unscaledDeltaTime)
			yield return null;
		if (!string.IsNullOrEmpty(method))
			target.SendMessage(method);
		yield return new WaitForSecondsRealtime(hold);
		for (float t = duration; t > 0; t -= Time.unscaledDeltaTime)
			yield return null;
		Destroy(gameObject);
	}
}
