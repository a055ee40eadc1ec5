/*
 * Plays the dynamite effects that Explosion asks for. DynamiteFire attaches a fuse effect to
 * firePlace and plays the sparks sound, only on its first call. DynamiteExplosion spawns a
 * five-second explosion effect every time.
 */
using UnityEngine;

public class Dynamite : MonoBehaviour 
{
	public GameObject particle0;
	public GameObject firePlace;
	public AudioClip sparks;
	public GameObject particle1;
	public GameObject particle2;
	public GameObject particle3;
	public GameObject particleAndroid;

	bool once=true;

	public void DynamiteFire()
	{
		if (once == true) 
		{
			GameObject particle=Instantiate(particle0,new Vector3(transform.position.x, transform.position.y,-6),transform.rotation)as GameObject;
			particle.transform.parent=firePlace.transform;
			// Zeroing the local position and rotation after parenting puts the effect exactly on
			// firePlace, whatever the spawn point was.
			particle.transform.localPosition=new Vector2(0,0);
			particle.transform.localRotation=Quaternion.identity;
			audio.PlayOneShot(sparks);
			once=false;
		}
	}
	public void DynamiteExplosion()
	{
		GameObject poof2Clone=Instantiate(particleAndroid,new Vector3(transform.position.x,transform.position.y,-6),transform.rotation)as GameObject;
		Destroy(poof2Clone,5);
	}
}
