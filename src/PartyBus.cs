using UnityEngine;
using GameDataEditor;

/// <summary>
/// The ridden bike: cardata is the data of the car the player chose. In the first view the rider's
/// body is hidden, so the camera at his eyes sees the road.
/// </summary>
public class PartyBus : MonoBehaviour
{
	public GDECarData cardata;
	public GameObject driverBody;

	void Awake()
	{
		Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowcar, out cardata);
	}

	public void SetFirstState(bool isFirstView)
	{
		driverBody.SetActive(!isFirstView);
	}
}
