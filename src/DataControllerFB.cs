/*
 * Builds a grid of Facebook friends' scores once the user is logged in. Update starts a single
 * fetch. Normally it first posts the saved Total Score and then requests the scores. When
 * Model.fromBestResult is set, it only requests them and clears the flag. GetFriendsScore
 * downloads the scores and CreateUsersList turns the JSON into one numbered friend block per
 * entry, refreshing the invite controls as blocks are added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DataControllerFB : MonoBehaviour 
{
	public GameObject friendBlockPrefab;
	public GameObject grid;
	public UIGrid instanceUIGrid;
	public GameObject inviteButtonFB;
	public GameObject inviteButtonText;
	public UILabel inviteText;
	
	protected WWW wwwData;
	protected string dataString;
	protected List<GameObject> friendBlockList;

	bool onceGetData = true;
	Model model;

	void Awake()
	{
		// Runs before Model is looked up, so the invite label reflects the login state and
		// whatever blocks the grid already holds.
		UserListCallBack ();
		model = GameObject.Find ("Model").GetComponent<Model>();
	}
	void Update () 
	{
		// onceGetData is set false after the first logged-in frame and not reset here, so only one
		// fetch happens per instance.
		if (FB.IsLoggedIn == true && onceGetData == true) 
		{
			if (model.fromBestResult == false) 
			{
				StartCoroutine ("PostingScore");
			}
			else if (model.fromBestResult == true) 
			{
				StartCoroutine("GetFriendsScore");
				model.fromBestResult=false;
			}
			onceGetData=false;
			print (onceGetData);
		}
	}
	IEnumerator PostingScore()
	{
		bool isReported=false;
		if (FB.IsLoggedIn) 
		{
			if(FB.IsLoggedIn) 
			{
				Dictionary<string, string> query = new Dictionary<string, string> ();
				query ["score"] = PlayerPrefs.GetInt ("Total Score").ToString ();
				FB.API ("/" + FB.UserId + "/scores", Facebook.HttpMethod.POST, null, query);
			}
			while (isReported==true) 
			{
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForSeconds(2);
			StartCoroutine("GetFriendsScore");
		}
	}
	IEnumerator GetFriendsScore()
	{
		string Url = "https://graph.facebook.com/" + FB.AppId + "/scores?access_token=" + FB.AccessToken;
		wwwData = new WWW (Url);
		// Yielding the WWW object resumes only after the download finishes, so wwwData.text is
		// complete when CreateUsersList reads it.
		yield return wwwData;
		CreateUsersList ();
	}
	void CreateUsersList()
	{
		friendBlockList = new List<GameObject>();
		dataString = wwwData.text;
		var dictionary = MiniJSON.JsonDecode(dataString) as IDictionary;
		// A failed parse or a missing data array returns before any block is created.
		var items = dictionary == null ? null : dictionary["data"] as IList;
		if (items == null) return;
		int count=0;
		// Each entry needs a user object with name and id plus a score, because missing values
		// make the ToString calls below throw.
		foreach (IDictionary item in items)
		{	
			IDictionary user = item["user"] as IDictionary;
			GameObject friendBlockClone=Instantiate(friendBlockPrefab)as GameObject;
			friendBlockClone.transform.parent=grid.transform;
			friendBlockClone.transform.localScale=new Vector3(375,210,1);
			instanceUIGrid.repositionNow=true;
			friendBlockList.Add(friendBlockClone);
			count++;
			// count is the 1-based position in the returned order: the first entry becomes "1 "
			// plus the name, with placeInTop "1".
			friendBlockClone.name = count.ToString()+" "+user["name"].ToString();
			FriendBlockController controller=friendBlockClone.GetComponent<FriendBlockController>();
			controller.name=user["name"].ToString();
			controller.id=user["id"].ToString();
			controller.score=item["score"].ToString();
			controller.placeInTop=count.ToString();
			// The photo download runs as a coroutine on the friend block itself, given that user's
			// id.
			controller.StartCoroutine("GetPhoto",controller.id);
			UserListCallBack();
		}
	}
	void UserListCallBack()
	{
		print ("UserListCallBack()");
		// Logged in with at least one block hides both invite controls; logged in with an empty
		// grid shows Invite; logged out shows Login.
		if (FB.IsLoggedIn && grid.transform.childCount > 0) 
		{
			inviteButtonFB.SetActive(false);
			inviteButtonText.SetActive(false);
		}
		else if (FB.IsLoggedIn && grid.transform.childCount <= 0)
		{
			inviteText.text="Invite";
		}
		else if (FB.IsLoggedIn == false)
		{
			inviteText.text="Login";
		}
		else
		{
			inviteText.text="Loading...";
		}
	}
}
