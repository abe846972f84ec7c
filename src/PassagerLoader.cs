/*
 * Picks a random passenger prefab, records its name in CarParkGameRule.single, and removes it by
 * default so each one is used once. It returns null when none are left.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassagerLoader : MonoBehaviour {
	public List<MotorPassagerAnimator> passagers;
	public bool removeWhitUsePassager = true;

	public MotorPassagerAnimator RandomPassager(){
		MotorPassagerAnimator resultTarget = null;
		if(passagers.Count > 0){
			int currentTargetIndex = Random.Range(0,passagers.Count * 100) % passagers.Count;
			resultTarget = passagers[currentTargetIndex];
			if(removeWhitUsePassager){
				passagers.RemoveAt(currentTargetIndex);
			}
			CarParkGameRule.single.passagerName = resultTarget.gameObject.name;

		}
		return resultTarget;
	}
}
