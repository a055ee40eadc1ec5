using UnityEngine;

/// <summary>
/// Starts the Facebook SDK and answers the buttons' messages: login, logout and the feed post.
/// </summary>
public class FacebookController : MonoBehaviour 
{
	public string FeedLinkDescription;

	void Awake()
	{
		FB.Init(OnInitComplete);
	}
	void OnInitComplete()
	{
		print ("FB.Init completed");
	}
	void CallFBLogin()
	{
		FB.Login("publish_actions");
	}
	void CallFBLogout()
	{
		FB.Logout();
	}
	void CallFBFeed()
	{
		FB.Feed(FeedLinkDescription);
	}
}
