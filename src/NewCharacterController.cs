/*
 * Plays the new-character reveal. Start sizes the background and a full-screen overlay, plays two
 * fanfare sounds and starts BoxPoof. BoxPoof times particle bursts and sounds, shrinks the box's
 * scaling, switches on the fade, and loads the achievements scene about 4.1 seconds in. Once the
 * fade is on, Update fades the overlay to white and the box sprite out; it spins three light
 * objects every frame.
 */
using UnityEngine;
using System.Collections;

public class NewCharacterController : MonoBehaviour {
	public GameObject poofLines;
	public GameObject magicConfusion;
	public GameObject bOx;
	public GameObject backgroundQuad;
	public GameObject textureObj;
	public Camera selfCam;
	private bool alowFade;
	public float fadeSpeed;
	public AudioClip tada1;
	public AudioClip tada2;
	public AudioClip star;
	public AudioClip candy;
	public GameObject audioPlayer;
	public GameObject shining1;
	public GameObject shining2;
	public GameObject shining3;
	private SpriteRenderer boxSprite;
	private float boxDesepearing;

	void Start() {
		StartCoroutine("BoxPoof");
		
		// quad of Background to the screen px
		float height = selfCam.orthographicSize * 2.0f;
		// An orthographic camera shows orthographicSize*2 units vertically, and the width follows
		// the screen's aspect: size 5 on 1920x1080 gives 10 by about 17.78, so the quad fills the
		// view.
		float width = height * Screen.width / Screen.height;
		backgroundQuad.transform.localScale = new Vector2(width, height);
		textureObj.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		// The overlay starts clear; Update fades it toward white.
		textureObj.guiTexture.color = Color.clear;

		// play sounds
		audioPlayer.audio.PlayOneShot(tada1);
		audioPlayer.audio.PlayOneShot(tada2);

		// boxSprite is only read once alowFade is set, about two seconds after the coroutine
		// starts, so assigning it here is in time.
		boxSprite = bOx.GetComponent<SpriteRenderer>();
	}

	IEnumerator BoxPoof() {
		yield return new WaitForSeconds(2f);
		
		GameObject onSceneParticle1 = Instantiate(poofLines, new Vector3(transform.position.x, transform.position.y, - 0.1f), transform.rotation) as GameObject;
		Destroy(onSceneParticle1, 5f);
		audioPlayer.audio.PlayOneShot(star);
		audioPlayer.audio.PlayOneShot(candy);
		
		yield return new WaitForSeconds(0.1f);
		
		GameObject onSceneParticle2 = Instantiate(magicConfusion, new Vector3(transform.position.x, - 0.25f, -3), transform.rotation) as GameObject;
		Destroy(onSceneParticle2, 5f);
		
		alowFade = true;	// fade to next char

		// make box smaller
		bOx.GetComponent<TextScaling>().scaleFactor = bOx.GetComponent<TextScaling>().scaleFactor / 2f;
		
		audioPlayer.audio.PlayOneShot(star);
		audioPlayer.audio.PlayOneShot(candy);
		
		yield return new WaitForSeconds(0.5f);
		
		audioPlayer.audio.PlayOneShot(star);
		audioPlayer.audio.PlayOneShot(candy);

		yield return new WaitForSeconds(1.5f);

		// Reached 2 + 0.1 + 0.5 + 1.5 seconds after Start.
		Application.LoadLevel("0 Achievements");
	}

	void Update() {
		// Each frame the overlay moves Time.deltaTime*fadeSpeed of the remaining way to white, so
		// it eases in rather than finishing at a set time.
		if (alowFade == true) {
			// lineFadeFB to next ch
			textureObj.guiTexture.color = Color.Lerp(textureObj.guiTexture.color, Color.white, Time.deltaTime * fadeSpeed);
			
			// BOX fadeFB
			boxDesepearing = boxDesepearing + Time.deltaTime;
			// boxDesepearing counts seconds since the fade began and Lerp clamps it at 1, so the
			// box is fully clear one second in.
			boxSprite.color = Color.Lerp(Color.white, Color.clear, boxDesepearing);
		}

		// shining of light Clockwise
		shining1.transform.Rotate(0, 0, 10 * Time.deltaTime);
		// shining of light Counter Clockwise
		shining2.transform.Rotate(0, 0, -20 * Time.deltaTime);
		// shining of light Clockwise Acceleration
		shining3.transform.Rotate(0, 0, 30 * Time.deltaTime);
	}
}
