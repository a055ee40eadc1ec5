/*
 * Drives one level-select button whose level name starts with two digits. From those digits it
 * builds the button label and the previous level's name, then unlocks the button for level 01, for
 * a completed level, or when the previous level is complete, and shows the saved stars. A click on
 * an unlocked button loads the level, or the intro scene for level 01; a locked button plays a
 * failure sound.
 */
using UnityEngine;

public class EachLevelController : MonoBehaviour 
{
	public string thisLevelName;
	int thisStars;

	public UILabel thisLevelLabel;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	public AudioSource soundSource;
	public AudioClip failure;
	public GameObject redGlory;
	bool isAvaliable;
	string previousLevelName;
	
	void Awake()
	{
		// Renaming in Awake gives the object its level name before any Start runs.
		gameObject.name = thisLevelName;
	}

	void Start ()
	{
		int firstChar = (int)char.GetNumericValue(thisLevelName[0]);
		int secondChar = (int)char.GetNumericValue(thisLevelName[1]);

		thisStars = PlayerPrefs.GetInt (thisLevelName+" Stars");

		int previousFirstChar = firstChar;
		int previousSecondChar = secondChar-1;

		// For "10 Level" the digits 1 and 0 roll back to 0 and 9, giving "09 Level"; for "05
		// Level" the result is "04 Level".
		if (secondChar == 0) 
		{
			previousFirstChar = firstChar-1;
			previousSecondChar = 9;
		}
		previousLevelName =previousFirstChar + string.Empty + previousSecondChar + " Level";

	
		if (thisLevelName=="01 Level" || PlayerPrefs.GetInt(thisLevelName+" is Complete")==1|| PlayerPrefs.GetInt(previousLevelName+ " is Complete")==1)
		{
			isAvaliable=true;
		}

		if (isAvaliable == true) 
		{
			redGlory.SetActive(true);
		}

		// "01 Level" is labelled "01".
		thisLevelLabel.text = firstChar + string.Empty + secondChar;

		// Only 1 to 3 light stars; 0, which GetInt returns for a level with no saved stars, and
		// any other value show none.
		switch (thisStars) 
		{
			case 1:
			star1.SetActive(true);
			break;
			case 2:
			star1.SetActive(true);
			star2.SetActive(true);
			break;
			case 3:
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
			break;
		}
	}
	void OnClick()
	{
		if (isAvaliable==true) 
		{
			if (thisLevelName=="01 Level")
			{
				Application.LoadLevel("0 Intro");
			}
			else
			{
				Application.LoadLevel (thisLevelName);
			}
		}
		else
		{
			soundSource.audio.PlayOneShot(failure);
		}
	}
}
