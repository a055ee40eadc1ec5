/*
 * Keeps the camera at the Box's height, clamped between thisLevelBottom and thisLevelTop, while
 * holding its x and setting z to -10; it stops moving once the box is gone.
 */
using UnityEngine;

public class CameraController : MonoBehaviour 
{
	GameObject box;

	public float thisLevelTop;
	public float thisLevelBottom;

	void Start () 
	{
		box = GameObject.Find ("Box");
	}
	
	void Update () 
	{
		if (box!=null)
		{
			transform.position=new Vector3(transform.position.x,Mathf.Clamp(box.transform.position.y,thisLevelBottom,thisLevelTop),-10);
		}
	}
}
