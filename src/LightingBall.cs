/*
 * Drives a pulsing ball that drifts diagonally, spawns a timed electricity effect and reacts to
 * hits. Start begins two self-rescheduling loops: ElectricityCreation every intencivity seconds,
 * and a new random direction every frequency seconds. Update pulses the scale and moves the ball
 * by translation. Hitting a Box destroys it and reloads the scene; hitting a Candy pushes the
 * candy away; hitting anything else reverses the motion through CreationOfTranslation with contact
 * set.
 */
using UnityEngine;

public class LightingBall : MonoBehaviour {
	public float intencivity;
	public GameObject electricity; 
	public float minSize = 0.9f;
	public float maxSize = 1.1f;
	public float scaleFactor;
	public float speed = 1f;
	public int directionX = 1;
	public int directionY = 1;
	public AnimationEvents audioPlayer;
	public AudioClip electricitySound;
	public float frequency = 3f;
	public GameObject poof;
	public AudioClip boxCrash;
	public AudioClip candyHit;
	public GameObject sparks;
	
	public Vector3 translation;
	private bool contact;

	void Start() {
		ElectricityCreation();
		CreationOfTranslation(1, 1);
	}

	/// <summary>
	/// Each wave is destroyed after intencivity seconds, the same delay as the next call, so a new
	/// wave appears as the old one goes.
	/// </summary>
	void ElectricityCreation() {
		GameObject waveInstance = Instantiate(electricity, new Vector3(transform.position.x, transform.position.y, 0), transform.rotation) as GameObject;
		audioPlayer.audio.PlayOneShot(electricitySound, 0.33f);
		Destroy(waveInstance, intencivity);
		Invoke("ElectricityCreation", intencivity);
	} // end of void ElectricityCreation()

    void Update() {
		// begin AlternatingSize
		gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x + scaleFactor, gameObject.transform.localScale.y + scaleFactor);
		// Flipping the sign of scaleFactor turns growth into shrinking past maxSize and back again
		// past minSize; the scale can overshoot a bound by one step before it turns.
		if (gameObject.transform.localScale.x > maxSize) {
			scaleFactor = - scaleFactor;
		} else if (gameObject.transform.localScale.x < minSize) {
			scaleFactor = - scaleFactor;
		}
		// end of AlternatingSize

		transform.Translate(translation * speed * Time.deltaTime);
	} // end of void Update()
	
	/// <summary>
	/// Only a call that picks a random direction schedules the next ToCreateCaller, so collisions
	/// add no pending ones.
	/// </summary>
	void CreationOfTranslation(int hitFactorX = 1, int hitFactorY = 1) {
		// Each axis keeps or flips the given factor with even odds, so starting from (1, 1) the
		// result is one of four diagonals.
		if (contact == false) {
			bool randomDirectionX = Random.value > 0.5f;
			if (randomDirectionX == true) hitFactorX = hitFactorX * 1;
			if (randomDirectionX == false) hitFactorX = hitFactorX * -1;
			
			bool randomDirectionY = Random.value > 0.5f;
			if (randomDirectionY == true) hitFactorY = hitFactorY * 1;
			if (randomDirectionY == false) hitFactorY = hitFactorY * -1;
			Invoke("ToCreateCaller", frequency);
		}

		// With factors of ±1 this is a unit diagonal that Update scales by speed; resetting
		// contact lets the next timed call pick a random direction again.
		translation = new Vector3(1 * hitFactorX, 1 * hitFactorY, 0);
		contact = false;
	} // end of void CreationOfTranslation()

	void ToCreateCaller() {
		CreationOfTranslation( 1, 1 );
	}


	void OnCollisionEnter2D(Collision2D other) {
		// Destroing Existing Box
		if (other.collider.name == "Box") {
			GameObject box = other.collider.gameObject;
			Destroy(box);
			
			GameObject poofInstance = Instantiate(poof, new Vector3(box.transform.position.x, box.transform.position.y, 0), transform.rotation) as GameObject;
			audioPlayer.audio.PlayOneShot(boxCrash);
			Destroy(poofInstance, 2f);

			// The half-second delay lets the poof and the crash sound start before the scene
			// reloads.
			Invoke("RestartThisLevel", 0.5f);
		} else if (other.collider.name == "Candy") {	// impull on candy
			audioPlayer.audio.PlayOneShot(candyHit);
			GameObject candy = other.collider.gameObject;
			GameObject sparksInstance = Instantiate(sparks, new Vector3(candy.transform.position.x, candy.transform.position.y, 0), transform.rotation) as GameObject;
			Destroy(sparksInstance, 1f);
			
			float force = 5f;
			float forceX = force;
			float forceY = force;
			// On each axis the push points away from the ball.
			float candyPosX = candy.transform.position.x;

			float candyPosY = candy.transform.position.y;


			if (candyPosX < transform.position.x) {
				forceX = - force;
			}

			if (candyPosY < transform.position.y) {
				forceY = - force;
			}

			
			float lengthX = System.Math.Abs(transform.position.x - candyPosX);
			float lengthY = System.Math.Abs(transform.position.y - candyPosY);
			
			// Both force components come out as 500/(lengthX*lengthY), with the signs chosen
			// above, so closer candies get a harder push. A candy 1 to the left and 0.5 above
			// gives lengthX 1, lengthY 0.5 and a force of (-1000, 1000).
			float multiplierX = 100f / lengthX;
			float multiplierY = 100f / lengthY;
			
			candy.rigidbody2D.AddForce(new Vector2(forceX * multiplierX / lengthY, forceY * multiplierY / lengthX));
		} else {
			// Any other collider reverses both signs of the current motion, and CreationOfTranslation
			// keeps them instead of picking random ones.
			contact = true;
			// The cast is exact while translation holds ±1 values.
			directionX = (int)translation.x * -1;
			directionY = (int)translation.y * -1;
			CreationOfTranslation(directionX, directionY);
		}
	} // end of void OnCollisionEnter2D(Collision2D other)
	
	void RestartThisLevel(){
		Application.LoadLevel( Application.loadedLevelName );
	}
}
