/*
 * Spawns a particle effect two units above this block when an object named Box hits it, with at
 * most one effect alive at a time.
 */
using UnityEngine;

public class BlockTop : MonoBehaviour 
{
	public GameObject particle;
	GameObject onSceneParticle;
	void OnCollisionEnter2D (Collision2D other) 
	{
		if (other.collider.name == "Box") 
		{
			if (onSceneParticle == null)
			{
				onSceneParticle = Instantiate (particle, new Vector3 (transform.position.x, transform.position.y + 2, -6), transform.rotation)as GameObject;
				Destroy (onSceneParticle, 2);
			}
		}
	}
}
