/*
 * Lets the player charge and set off one bomb, identified by thisName. While Fire1 is held over
 * the bomb and the game is not paused, the first frame starts the dynamite animation and fuse.
 * After that, power builds with time and a red stripe widens each frame. The blast happens when
 * the stripe passes full width, when the pointer leaves the bomb after charging began, or when
 * Fire1 is released over it or after charging. The blast pushes the box and all candies away with
 * the charged power, then asks BombNamesManager to check whether the level should restart.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{
	public float unicPowerCoeficient;
	public float power;

	Animator anim;
	public GameObject dynamite;
	public Transform redStripe;
	GameObject box;
	public string thisName;
	bool once=true;
	public GameObject[] candies;
	public bool detonated;
	public GameObject prefab;

	public Dynamite instanceDenamite;
	public AudioClip explosion;
	AnimationEvents instanceAnimationEvents;

	public GameObject flyingPenguin;
	public GameObject strips;
	ProgressController instanceProgressController;
	BombNamesManager instanceBombNamesManager;

	/// <summary>
	/// Objects named AudioPLayer and Main Camera with these components must exist; a missing Box is
	/// tolerated in BoxExplosion, the others are not.
	/// </summary>
	void Awake()
	{
		box = GameObject.Find ("Box");
		instanceAnimationEvents=GameObject.Find("AudioPLayer").GetComponent<AnimationEvents>();
		instanceProgressController=GameObject.Find ("Main Camera").GetComponent<ProgressController>();
		instanceBombNamesManager = GameObject.Find ("Main Camera").GetComponent<BombNamesManager>();
	}
	void Update () 
	{
		if (Input.GetButton ("Fire1")&&!instanceProgressController.pause) 
		{
			// A zero-length ray from the pointer's world position returns whatever collider lies
			// under the pointer.
			RaycastHit2D hit=	Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
				if ((hit.collider!=null) && (hit.collider.gameObject.name==thisName)) 
					{
						AnimatorActivation();
						instanceDenamite.DynamiteFire();
						// Power grows by unicPowerCoeficient per second held, so a longer hold
						// gives a stronger push.
						power+=unicPowerCoeficient*Time.deltaTime;
						strips.SetActive(true);
			
						// Without a red stripe the charge still builds but detonated is never set,
						// so the bomb goes off only when Fire1 is released over it.
						if (redStripe==null) 
						{	
							return;
						}
						// Lerp clamps to 0..1, so the colour moves from yellow to red as the x
						// scale grows; at 0.02 per frame, a stripe starting at scale 0 passes 1
						// after 51 frames, regardless of frame time.
						redStripe.GetComponent<SpriteRenderer>().color=Color.Lerp(Color.yellow,Color.red,redStripe.localScale.x);
						redStripe.localScale+=new Vector3(0.02f,0,0);
						detonated=true;
					if (redStripe.localScale.x>1)
					{
						ProcessOfExplosion();
					}
					}
				else if (detonated) 
					{
					// Once charging has started, moving the pointer off this bomb sets it off
					// immediately.
					if ((hit.collider==null) || (hit.collider.gameObject.name!=thisName))
						{
						ProcessOfExplosion ();
						}
					}
		}
	if (Input.GetButtonUp ("Fire1")&&!instanceProgressController.pause) 
		{
		RaycastHit2D hit=Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		Debug.DrawRay(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector3.forward,Color.green);
		
			// && binds tighter than ||, so release fires the bomb either when the pointer is over
			// it or whenever charging has started.
			if ((hit.collider!=null) && (hit.collider.gameObject.name==thisName) || detonated==true) 
				{
					ProcessOfExplosion();
				}
		}
	}
	/// <summary>
	/// The pushes use power as charged so far, and the restart check is sent last, after the prefab
	/// has been queued for destruction.
	/// </summary>
	void ProcessOfExplosion()
	{
		instanceDenamite.DynamiteExplosion();
		instanceAnimationEvents.PlaySound(explosion);
		BoxExplosion ();
		CandiesExplosion ();
		GameObject flyingPenguinClone=Instantiate(flyingPenguin,new Vector3(transform.position.x,transform.position.y,0),transform.rotation)as GameObject;
		Destroy(flyingPenguinClone,5);
		Destroy(prefab);
		instanceBombNamesManager.SendMessage("RestartThisLevel");
	}
	void AnimatorActivation()
	{
		if (once==true) 
		{
			// The Explosion trigger is set only once per bomb, on its first charged frame.
			anim = dynamite.GetComponent<Animator>();
			anim.SetTrigger ("Explosion");
			once=false;
		}
	}
	void BoxExplosion()
	{
		if (box!=null) 
		{
			float forceX=power;
			float forceY=power;
			float boxPositionX=box.transform.position.x;
			float boxPositionY=box.transform.position.y;
			if (boxPositionX<transform.position.x) 
			{
				forceX=-power;
			}
			if (boxPositionY<transform.position.y) 
			{
				forceY=-power;
			}
			float X=System.Math.Abs(transform.position.x-boxPositionX);
			float Y=System.Math.Abs(transform.position.y-boxPositionY);
			// Each force component has magnitude power·100/(X·Y) and points away from the bomb:
			// with power 10 and the box 1 unit off in x and 2 in y, both components are 1000/2 =
			// 500.
			float multiplierX=100/X;
			float multiplierY=100/Y;
			box.rigidbody2D.AddForce(new Vector2(forceX*multiplierX/Y, forceY*multiplierY/X));
		}
	}
	void CandiesExplosion()
	{
		// Candies are collected by tag at the moment of the blast, so already destroyed ones are
		// skipped; each gets the same inverse-distance push as the box.
		candies=GameObject.FindGameObjectsWithTag ("Candies");
		foreach (GameObject candy in candies)
		{
			float forceX=power;
			float forceY=power;
			float candiesPositionX=candy.transform.position.x;
			float candiesPositionY=candy.transform.position.y;
			if (candiesPositionX<transform.position.x) 
			{
				forceX=-power;
			}
			if (candiesPositionY<transform.position.y) 
			{
				forceY=-power;
			}
			float X=System.Math.Abs(transform.position.x-candiesPositionX);
			float Y=System.Math.Abs(transform.position.y-candiesPositionY);
			float multiplierX=100/X;
			float multiplierY=100/Y;
			candy.rigidbody2D.AddForce(new Vector2(forceX*multiplierX/Y, forceY*multiplierY/X));
		}
	}
}
