/*
 * Makes a candy collectable. The first time an object named Box touches it, the local score and
 * the Model's candy count go up by scoreForThis. A sound plays, three particle effects are spawned
 * for five seconds, and the candy is destroyed.
 */
using UnityEngine;

public class Candy : MonoBehaviour 
{
	public ProgressController instanceProgressController;
	public int scoreForThis;
	public GameObject particle1;
	public GameObject particle2;
	public GameObject particle3;
	bool once = true;
	public AnimationEvents instanceAnimationEvents;
	public AudioClip candy;
	Model model;

	void Awake()
	{
		// The scene needs an object named Model with a Model component, otherwise this lookup
		// throws.
		model = GameObject.Find ("Model").GetComponent<Model>();
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		if (once == true)
		{
			if (other.collider.name=="Box")
			{
				instanceProgressController.SetCurrentScoreLocal(scoreForThis,0,1);
				model.SetCandies(1,scoreForThis);
				instanceAnimationEvents.PlaySound(candy);
				GameObject poofClone=Instantiate(particle1,new Vector3(transform.position.x,transform.position.y,-6),transform.rotation)as GameObject;
				Destroy(poofClone,5);
				GameObject particle2Clone=Instantiate(particle2,new Vector3(transform.position.x,transform.position.y,-6),transform.rotation)as GameObject;
				Destroy(particle2Clone,5);
				GameObject poof2Clone=Instantiate(particle3,new Vector3(transform.position.x,transform.position.y,-6),transform.rotation)as GameObject;
				Destroy(poof2Clone,5);
				// Destroy waits until the end of the frame, so this flag stops a second Box
				// contact in the same step from counting the candy twice.
				once=false;
				Destroy(gameObject);
			}
		}
	}
}
