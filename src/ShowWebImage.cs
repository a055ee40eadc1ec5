using UnityEngine;

/// <summary>
/// Shows the image that matches the logged-in or logged-out state and hides the other.
/// </summary>
public class ShowWebImage : MonoBehaviour 
{
	public GameObject logInImage;
	public GameObject logOutImage;

	public void ShowLogIn()
	{
		logInImage.SetActive(true);
		logOutImage.SetActive(false);
	}
	public void ShowLogOut()
	{
		logInImage.SetActive(false);
		logOutImage.SetActive(true);
	}
}
