using UnityEngine;

/// <summary>
/// While enabled, pulses this object's size around scaleFactor times the size it started with.
/// </summary>
public class TextScaling : MonoBehaviour 
{
	public float scaleFactor = 1f;
	public float pulse = 0.1f;
	public float speed = 4f;
	Vector3 startScale;

	void Awake()
	{
		startScale = transform.localScale;
	}
	void Update()
	{
		transform.localScale = startScale * (scaleFactor * (1 + pulse * Mathf.Sin(Time.time * speed)));
	}
}
