/*
 * Puts this object's particle renderer on the "Particles" sorting layer at start.
 */
using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {
	void Start () {
		particleSystem.renderer.sortingLayerName = "Particles";
	}
}
