/*
 * Reads the IsLemurOpen preference once at start. A value of 1 reveals the lemur character's
 * sprites and icon frame, hides its background, plate and lock, gives its button the tap sound,
 * and rewrites the achievement label and the Facebook feed description.
 */
using UnityEngine;

public class AchievementsController : MonoBehaviour {
	
	private Model model;
	public UILabel achievementsText;
	public FacebookController instanceFacebookController;
	
	public GameObject lemurSprites;
	public GameObject lemurBackground;
	public GameObject lemurPlate;
	public GameObject lemurLock;
	public GameObject lemurIconFrame;
	public UIButtonSound lemurSound;
	public FacebookButtonLevelComplete lemurFBcomponent;
	public AudioClip tap;

	
	private void Awake () {
		model = GameObject.Find("Model").GetComponent<Model>();
	}
	
	private void Start () {
		if(PlayerPrefs.GetInt("IsLemurOpen") == 1){
			ShowLemur();
		} else{
			// Any other value, including a missing key that GetInt reads as 0, keeps the lemur
			// hidden and removes its share component.
			Destroy(lemurFBcomponent);
		}
	}
	
	private void ShowLemur(){
		lemurSprites.SetActive(true);
		lemurIconFrame.SetActive(true);
		lemurBackground.SetActive(false);
		lemurPlate.SetActive (false);
		lemurLock.SetActive (false);
		lemurSound.audioClip = tap;
		achievementsText.text = "New character is opened!\nLEMUR";
		instanceFacebookController.FeedLinkDescription = "I opened new character - LEMUR!\nTouch The Bomb is a funny casual puzzle. \nDidn't heard yet?";
	}
}
