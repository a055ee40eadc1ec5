/*
 * Toggles Facebook login from the main menu. Each click sends a login or logout message to
 * FacebookController and shows the matching image through ShowWebImage. Start destroys the object
 * named DoNotDestroyebleLevelSelectorMessanger when this object starts.
 */
using UnityEngine;

public class FacebookButtonMainMenu : MonoBehaviour 
{
	public FacebookController instanceFacebookController;
	public ShowWebImage instanceShowWebImage;

	void OnClick()
	{
		if (!FB.IsLoggedIn) 
		{
			print ("Log In is Calling...");
			instanceFacebookController.SendMessage("CallFBLogin");
			instanceShowWebImage.ShowLogIn();
		}
		else if (FB.IsLoggedIn) 
		{
			print ("Logout is Calling...");
			instanceFacebookController.SendMessage("CallFBLogout");
			instanceShowWebImage.ShowLogOut();
		}
	}
	void Start()
	{
		GameObject newLevelSelectorGB=GameObject.Find("DoNotDestroyebleLevelSelectorMessanger");
		Destroy(newLevelSelectorGB);
	}
}
