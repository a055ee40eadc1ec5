/*
 * Moves the object up and down between minYpoint and maxYpoint at speed units per second, turning
 * whenever it passes either bound.
 */
using UnityEngine;

public class MovebleBlocksY : MonoBehaviour {
	public enum Dirrections { left, right, up, down }

	public float minYpoint;
	public float maxYpoint;
	public float speed = 1f;
	public Dirrections direction = Dirrections.down;
	
	void Update () {
		if (direction == Dirrections.down) {
			transform.Translate( Vector2.up * -Time.deltaTime * speed );
			if (transform.position.y < minYpoint) {
				direction = Dirrections.up;
			}
		} if (direction == Dirrections.up) {
			transform.Translate( Vector2.up * Time.deltaTime * speed ); 
			if (transform.position.y > maxYpoint) {
				direction = Dirrections.down;
			}
		}
	} // end of Update
} // end of MovebleBlocksY : MonoBehaviour
