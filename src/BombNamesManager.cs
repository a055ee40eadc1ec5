/*
 * Gives every object tagged Bombs the name Bomb1, Bomb2 and so on, and copies that name into its
 * Explosion component's thisName. Explosion.thisName is compared against the name of the clicked
 * collider, so the two must stay equal.
 */
using UnityEngine;
using System.Collections;

public class BombNamesManager : MonoBehaviour 
{
	public GameObject[] bombs;

	public GameObject noBombs;
	UILabel noBombsLable;

	bool countAvaliavle;
	float alphaColorValue = 1;

	void Start()
	{
		FindBombs ();
		noBombsLable = noBombs.GetComponent<UILabel>();
	}
	void FindBombs()
	{
		int count = 0;
		bombs = GameObject.FindGameObjectsWithTag ("Bombs");
		foreach (GameObject bomb in bombs) 
		{
			count++;
			bomb.name = "Bomb" + count;
			bomb.GetComponent<Explosion>().thisName="Bomb" +count;
		}
	}
	IEnumerator RestartThisLevel()
	{
		// The one-second wait lets a bomb destroyed at the end of the exploding frame leave the
		// scene before the remaining bombs are counted.
		yield return new WaitForSeconds(1);
		FindBombs ();
		if (bombs.Length == 0) 
		{
			noBombs.SetActive(true);
			yield return new WaitForSeconds(10);
			countAvaliavle=true;
			yield return new WaitForSeconds(2);
			Application.LoadLevel(Application.loadedLevelName);
		}
	}

	void Update()
	{
		if (countAvaliavle && alphaColorValue > 0) 
		{
			// At 0.5 alpha per second the label fades from 1 to 0 in two seconds, matching the
			// two-second wait before the reload.
			alphaColorValue-=Time.deltaTime*0.5f;
			noBombsLable.color=new Color(1,0,0,alphaColorValue);
		}
	}
}
