using UnityEngine;
using System.Collections;

/// <summary>
/// One row of the friends' scores: place, name, score and the player's picture.
/// </summary>
public class FriendBlockController : MonoBehaviour 
{
	public new string name;
	public string id;
	public string score;
	public string placeInTop;

	public UILabel placeLabel;
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public UITexture photo;

	void Start()
	{
		// DataControllerFB sets the strings right after the block is instantiated, before Start.
		placeLabel.text = placeInTop;
		nameLabel.text = name;
		scoreLabel.text = score;
	}
	IEnumerator GetPhoto(string id)
	{
		WWW wwwPhoto = new WWW ("https://graph.facebook.com/" + id + "/picture");
		yield return wwwPhoto;
		photo.mainTexture = wwwPhoto.texture;
	}
}
