// Stand-in for the NGUI widgets the scripts use: a label, a grid that lays its children out in name
// order, a button sound and a texture. They draw nothing; they keep what was set.
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		int i = 0;
		foreach (GameObject child in transform.children.Select(c => c.gameObject).OrderBy(c => c.name, System.StringComparer.Ordinal).ToList())
			child.transform.localPosition = new Vector3(0, -cellHeight * i++, 0);
	}
}

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;

	void OnClick()
	{
		if (audio != null) audio.PlayOneShot(audioClip);
	}
}
