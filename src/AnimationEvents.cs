/*
 * Relays animation events by playing a one-shot clip or by sending AnimationEventCall to a named
 * object.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {
	
	public void PlaySound(AudioClip thisSound){
		audio.PlayOneShot(thisSound);
	}
	
	
	public void MessajeToObj(string targetObjectName){
		GameObject.Find (targetObjectName).SendMessage("AnimationEventCall");
	}
}
