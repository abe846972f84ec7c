using UnityEngine;

/// <summary>
/// Put in a level where the bike must start instead of CarStartPoint.
/// </summary>
public class StartPoint : MonoBehaviour
{
	void Awake()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "SetStartPoint");
	}
}
