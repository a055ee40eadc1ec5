/*
 * Spawns one-second sparks at the first contact point, turned to face along the contact normal,
 * and plays a random impact clip whenever the box hits at a relative speed of 2 or more.
 */
using UnityEngine;

public class Box : MonoBehaviour 
{
	public AudioClip[] boxImpacts;
	public GameObject particle1;

	void OnCollisionEnter2D(Collision2D other)
	{	
		if (other.relativeVelocity.magnitude>=2) 
		{
			ContactPoint2D contact = other.contacts[0];
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
			Vector3 pos = contact.point;
			GameObject sparks=Instantiate(particle1,pos,rot) as GameObject;
			Destroy(sparks,1);
			// The integer Random.Range excludes 8, so it picks an index from 0 to 7 and boxImpacts
			// needs at least eight clips.
			audio.PlayOneShot(boxImpacts[Random.Range(0,8)]);
		}
	}
}
