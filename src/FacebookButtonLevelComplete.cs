/*
 * A click while logged out asks FacebookController to log in. A click while logged in flags a feed
 * post, which Update sends, retrying each frame until SendMessage returns without an exception.
 */
using UnityEngine;

public class FacebookButtonLevelComplete : MonoBehaviour 
{
	public FacebookController instanceFacebookController;
	bool aloudFeed;

	void OnClick()
	{
		if (!FB.IsLoggedIn) 
		{
			instanceFacebookController.SendMessage("CallFBLogin");
		}
		else if (FB.IsLoggedIn) 
		{
			aloudFeed=true;
		}
	}
	void Update()
	{
		if (aloudFeed==true) 
		{
			try
			{
				instanceFacebookController.SendMessage("CallFBFeed");
				aloudFeed=false;
			}
			catch(System.Exception e) 
			{
				print (e.Message);
			}
			
		}
	}
}
