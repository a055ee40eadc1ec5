/*
 * Keeps the object it is attached to alive when a new scene loads.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour 
{
	void Awake () 
	{
		DontDestroyOnLoad(gameObject);
	}
}
