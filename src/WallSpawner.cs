/*
 * Builds a running-bond brick wall centred on this object's x, upward from its y. wallHeight is
 * first rounded up to even, e.g. 5 becomes 6.
 */
using UnityEngine;

public class WallSpawner : MonoBehaviour {

	// inspector controls
	public int wallWidth;
	public int wallHeight;
	public float brickHeight;
	public float brickWidth;
	public GameObject brickPrefab;
	
	void Start () {
		// align bricks with brick header
		if (wallHeight % 2 != 0)
			wallHeight++;

		Transform brick;

		// Even rows hold wallWidth bricks from x; odd rows hold one fewer, shifted half a brick.
		// With width 4, brick width 1 and centre 0, even rows sit at -2, -1, 0, 1 and odd rows at
		// -1.5, -0.5, 0.5.
		float x = transform.position.x - (wallWidth * brickWidth * 0.5f);

		for (int i = 0; i < wallHeight; i++){

			// odd rows need to be offset
			if (i % 2 != 0) {

				float offset = brickWidth * 0.5f;

				for (int j = 0; j < wallWidth - 1; j++){
					// instantiate
					brick = (Instantiate(brickPrefab) as GameObject).transform;				

					// position
					brick.position = new Vector3(x + offset + (brickWidth * j), transform.position.y + (brickHeight * i), transform.position.z);
				}
			}
			// even rows left-stagger regularly
			else {
				for (int j = 0; j < wallWidth; j++){
					// instantiate
					brick = (Instantiate(brickPrefab) as GameObject).transform;				

					// position
					brick.position = new Vector3(x + (brickWidth * j), transform.position.y + (brickHeight * i), transform.position.z);
				}
			}				
		}
	}	
}
