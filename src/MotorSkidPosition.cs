/*
 * Posts "MotorSkid" for the first collider of any tag that enters, then disables itself.
 */
using UnityEngine;

public class MotorSkidPosition : MonoBehaviour {
	void OnTriggerEnter (Collider other){
		
		// Unity still sends trigger events to disabled scripts, so this check makes the trigger
		// one-shot.
		if (this.enabled)
		{
			if(other.gameObject.tag == "Player" )
			{
				print("jingru");
				
			}
			
			NotificationCenter.DefaultCenter.PostNotification(this, "MotorSkid");
			
			this.enabled=false;
		}
	}
}
