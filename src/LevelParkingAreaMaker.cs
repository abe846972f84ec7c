using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A level's route: passagerPointList holds its pick-up and drop-off areas in turn, then comes the
/// finish. Only the area the rider must reach next is active.
/// </summary>
public class LevelParkingAreaMaker : MonoBehaviour
{
	public List<GameObject> passagerPointList = new List<GameObject>();
	public GameObject finishPoint;
	public int currentPointIndex;

	void Start()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "LevelParkingAreaMade");
	}

	public void InitPassagerPointIndex()
	{
		currentPointIndex = 0;
		for (int i = 0; i < passagerPointList.Count; i++)
			passagerPointList[i].SetActive(i == 0);
		finishPoint.SetActive(false);
	}

	// After the last area the finish opens.
	public void NextParkingArea()
	{
		passagerPointList[currentPointIndex].SetActive(false);
		currentPointIndex++;
		if (currentPointIndex < passagerPointList.Count)
			passagerPointList[currentPointIndex].SetActive(true);
		else
			finishPoint.SetActive(true);
	}
}
