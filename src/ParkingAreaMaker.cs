/*
 * Keeps candidate parking transforms, picks one at random on request, and can rebuild the list
 * from the children of "ParkingAreas".
 */
using UnityEngine;
using System.Collections.Generic;

public class ParkingAreaMaker : MonoBehaviour {
	public List<Transform> parkingAreaPositions = new List<Transform>();

	public int currentTargetIndex = 0;
	void Start () {
		
	}
	
	void Update () {
		
	}

	public int  RandomParkingAreaPositions(){
		currentTargetIndex = -1;
		if(parkingAreaPositions.Count > 0){
			// Range draws 0 to count*100−1, e.g. 0–299 for 3 entries, and the modulo maps that
			// evenly onto 0–2. An empty list leaves −1.
			currentTargetIndex =  Random.Range(0,parkingAreaPositions.Count * 100) % parkingAreaPositions.Count;
		}
		return currentTargetIndex;
	}

	public Transform GetParkingAreaPosition(bool needRandomIndex = false){
		if(needRandomIndex ){
			RandomParkingAreaPositions();
		}
		// An index of −1 or out of range yields null.
		if(currentTargetIndex >= 0 && currentTargetIndex < parkingAreaPositions.Count){
			return parkingAreaPositions[currentTargetIndex];
		}
		return null;
	}

	[ContextMenu("GetParkingAreaList")]
	public void GetParkingAreaList(){
		
		Transform parkingAreaGameObject = transform.Find("ParkingAreas");
		if(parkingAreaGameObject != null){
			parkingAreaPositions.Clear();
			for(int i = 0; i < parkingAreaGameObject.childCount;i++){
				parkingAreaPositions.Add(parkingAreaGameObject.GetChild(i));
			}
		}
		// Hides every listed area, including a list kept from before when "ParkingAreas" is
		// missing.
		for (int i = 0; i < parkingAreaPositions.Count; i++) {
			parkingAreaPositions[i].gameObject.SetActive(false);
		}
	}
}
