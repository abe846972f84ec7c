/*
 * Turns motorcycle speed into rear-wheel dust. Start reads the dust speed range and tints the
 * shared particle material by the scene's skin index. Each Update normalizes speed, lowers it
 * slightly while reversing, and lerps emission rate and tilt angle from it. It then places a
 * helper transform at the bottom of the rear wheel and copies that pose to every particle system,
 * playing or stopping each by emission rate.
 */
using UnityEngine;
using System.Collections.Generic;

public class MotorWheelDust : MonoBehaviour {

	public List<ParticleSystem> realWheelParticleSystem = new List<ParticleSystem>();
	public GameDataEditor.GDESceneDataData data;
	public RMCRealisticMotorcycleController targetMotorCycle;

	public PartyBus motorData;

	public float speedPercent;
	public float minEmissionRate = 5;
	public float motorCurrentSpeed;
	public float currentTargetEmissionRate;
	public Vector2 emissionRateRange;
	public Vector2 speedRange;

	public float currentTargetRotationAngle;
	public Vector2 rotationLimit;

	public Transform tempTransformPosition;
	public List<Color> color;
	public Material particleMaterial;
	void Start(){
		speedRange.x = motorData.cardata.dustMinSpeed;
		speedRange.y = motorData.cardata.dustMaxSpeed;
		setParticleSystemColor ();

	}

	void Update(){
		motorCurrentSpeed = targetMotorCycle.Speed;
		// With a range of 10–50 and a speed of 30, the result is 0.5. The range ends must differ.
		speedPercent = (motorCurrentSpeed - speedRange.x)/(speedRange.y -speedRange.x);
		speedPercent = Mathf.Clamp01(speedPercent);
		if(targetMotorCycle.IsRevering && targetMotorCycle.GetMotorInput <0 ){
			// speedPercent is recomputed each frame, so this lowers it by only one frame's step
			// (about 0.017 at 60 fps), not cumulatively.
			speedPercent = Mathf.MoveTowards(speedPercent,0,1 * Time.deltaTime);
		}
		currentTargetEmissionRate = Mathf.Lerp(emissionRateRange.x,emissionRateRange.y,speedPercent);
		currentTargetRotationAngle = Mathf.Lerp(rotationLimit.x,rotationLimit.y,speedPercent);
		tempTransformPosition.localRotation = Quaternion.Euler(Vector3.right * currentTargetRotationAngle);
		// Offsets backward along the tilted forward axis by wheel radius plus suspension distance,
		// scaled by the root's y scale, to reach the contact area.
		tempTransformPosition.position =  targetMotorCycle.RearWheelCollider.transform.position
			- tempTransformPosition.forward * (
				targetMotorCycle.RearWheelCollider.radius + targetMotorCycle.RearWheelCollider.suspensionDistance)
			*transform.root.localScale.y;
		SetWheelParticleSystem()	;


	}
	public void setParticleSystemColor(){
		Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowScene,out data);
		// itemSkin indexes the color list, so it must be below color.Count.
		int smokeType = data.itemSkin;
		particleMaterial.SetColor("_TintColor", color[smokeType]);
	}




	public void SetWheelParticleSystem(){
		for(int i = 0; i < realWheelParticleSystem.Count;i++){
			realWheelParticleSystem[i].emissionRate = currentTargetEmissionRate;
			// Systems below minEmissionRate are stopped rather than left emitting a trickle.
			if(realWheelParticleSystem[i].emissionRate < minEmissionRate){
				if(realWheelParticleSystem[i].isPlaying){
					realWheelParticleSystem[i].Stop();
				}
			}else{
				if(!realWheelParticleSystem[i].isPlaying){
					realWheelParticleSystem[i].Play();
				}
			}

			realWheelParticleSystem[i].transform.position = tempTransformPosition.position;
			realWheelParticleSystem[i].transform.rotation = tempTransformPosition.rotation;

		}
	}
}
