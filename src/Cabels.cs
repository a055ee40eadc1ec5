/*
 * Acts as a live cable. While turnedOn, it keeps spawning an electricity effect with a sound. A
 * Box touching it is destroyed with a poof and crash sound, and half a second later the scene is
 * reloaded through the object named PurchaseCaller. A Candy touching it is pushed away instead.
 * When turnedOn is false, Update disables the collider once, so nothing reacts to the cable.
 */
using UnityEngine;

public class Cabels : MonoBehaviour 
{
	public float intencivity;
	public GameObject electricity;
	public AnimationEvents audioPlayer;
	public AudioClip electricitySound;
	public AudioClip candyHit;
	public GameObject poof;
	public AudioClip boxCrash;
	public bool turnedOn;
	bool once=true;
	public GameObject sparks;
	PurchaseCaller instancePurchaseCaller;
	void Start()
	{
		ElectricityCreation ();
	}
	/// <summary>
	/// Each clone lives intencivity seconds and the method re-invokes itself after the same delay,
	/// so one effect replaces the next; a false turnedOn ends the chain at the next call.
	/// </summary>
	void ElectricityCreation()
	{
		if (turnedOn==true) 
		{
			GameObject electricityClone=Instantiate(electricity,new Vector3(transform.position.x,transform.position.y,0),transform.rotation)as GameObject;
			audioPlayer.audio.PlayOneShot (electricitySound,0.33f);
			Destroy (electricityClone, intencivity);
			Invoke ("ElectricityCreation", intencivity);
		}
	}
	void Update()
	{
		if (turnedOn == false && once == true) 
		{
			gameObject.GetComponent<Collider2D>().enabled=false;
			once=false;
		}
	}
	void OnCollisionEnter2D(Collision2D other) 
	{
	if (other.collider.name=="Box") 
		{
			GameObject otherCollider=other.collider.gameObject;
			// Destroy only takes effect at the end of the frame, so the box's position can still
			// be read below to place the poof.
			Destroy(otherCollider);
			GameObject poofClone=Instantiate(poof,new Vector3(otherCollider.transform.position.x, otherCollider.transform.position.y,0),transform.rotation)as GameObject;
			audioPlayer.audio.PlayOneShot (boxCrash);
			Destroy (poofClone,2);
			Invoke ("RestartThisLevel", 0.5f);
		}
		else if (other.collider.name=="Candy")
		{
			audioPlayer.audio.PlayOneShot (candyHit);

			GameObject otherCollider=other.collider.gameObject;
			GameObject sparksClone=Instantiate(sparks,new Vector3(otherCollider.transform.position.x, otherCollider.transform.position.y,0),transform.rotation)as GameObject;
			Destroy(sparksClone,1);
			float speed=5.0f;
			float forceX=speed;
			float forceY=speed;
			float otherColliderPositionX=otherCollider.transform.position.x;
			float otherColliderPositionY=otherCollider.transform.position.y;
			// The signs push the candy away from the cable: each axis becomes negative when the
			// candy lies left of or below it.
			if (otherColliderPositionX<transform.position.x) 
			{
				forceX=-speed;
			}
			if (otherColliderPositionY<transform.position.y) 
			{
				forceY=-speed;
			}
			float X=System.Math.Abs(transform.position.x-otherColliderPositionX);
			float Y=System.Math.Abs(transform.position.y-otherColliderPositionY);
			// Each force component works out to 500/(X·Y): with the candy 0.5 units off in x and 2
			// in y, both components are 500/1 = 500, so closer candies are pushed harder.
			float multiplierX=100/X;
			float multiplierY=100/Y;
			otherCollider.rigidbody2D.AddForce(new Vector2(forceX*multiplierX/Y, forceY*multiplierY/X));
		}
	}
	void RestartThisLevel()
	{
		instancePurchaseCaller=GameObject.Find("PurchaseCaller").GetComponent<PurchaseCaller>();
		instancePurchaseCaller.LoadRightScene(null);
	}
}
