using UnityEngine;

/// <summary>
/// Moves along x between minXpoint and maxXpoint. The "right" state moves toward smaller x.
/// </summary>
public class MovebleBlocksX : MonoBehaviour {
	public enum Dirrections { left, right, up, down }
	
	public float minXpoint;
	public float maxXpoint;
	public float speed = 1f;
	public GameObject box;
	public GameObject boxClone;
	public Dirrections direction = Dirrections.right;
	
	void Update () {
		if (direction == Dirrections.right) {
			transform.Translate(-Vector2.right * Time.deltaTime * speed);
			if (transform.position.x < minXpoint) {
				direction = Dirrections.left;
			}
		} else if (direction == Dirrections.left) {
			transform.Translate(Vector2.right * Time.deltaTime * speed);
			if (transform.position.x > maxXpoint) {
				direction = Dirrections.right;
			}
		}
		
		// if plaftorm has Box on it:
		if (boxClone.activeInHierarchy && box != null) {
			boxClone.transform.position = box.transform.position;   // Clone of box
			boxClone.transform.rotation = box.transform.rotation;	// Clone of box
		}
	} // end of Update

	void Start() {
		// Detached so the platform's own motion does not also move the clone.
		boxClone.transform.parent = null;   // Clone of box
	}

	// if on platform is Box
	void OnCollisionEnter2D(Collision2D other) {
		if (other.gameObject.name == "Box") {
			box.transform.parent = gameObject.transform;
			boxClone.SetActive(true);	// Clone of box 
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		// Releases the box once the clone leaves this trigger. The null check covers a box that
		// has already been destroyed.
		if (other.gameObject.name == "BoxClone" && box != null) {
			box.transform.parent = null;
		}
	}
} // end of MovebleBlocksX : MonoBehaviour
