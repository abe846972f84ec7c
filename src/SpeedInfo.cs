using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The speedometer: the bike's speed in whole km/h.
/// </summary>
public class SpeedInfo : MonoBehaviour
{
	public Text speedText;

	public void SetSpeed(float speed)
	{
		speedText.text = ((int)speed).ToString();
	}
}
