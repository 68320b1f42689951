/*
 * Removes a spawned bar in several ways. In Start it is destroyed if it sits within 0.2 of the
 * camera's horizontal half-width or beyond it; otherwise it is hidden with its collider off. Each
 * Update destroys it once it is more than 8 units below the snake's first child, or when its roll
 * misses the keep chance. Touching a SIDES-tagged object also destroys it.
 */
using UnityEngine;

public class AutoDestroyBar : Reference {
	[Header("Snake Movement")]
	private SnakeMovement SM; 
	private int RandomValue ;

	void Start () {
		SM = GameObject.FindWithTag (SNAKEMANAGER).GetComponent<SnakeMovement> (); 
		// 0 to 100 inclusive; keep chance is 15 in 101 early, then 45 in 101 after ElapsedTime passes
		// 20.
		RandomValue = Random.Range(0,101);
		//取消x轴超出边界的砖块

		float PositionCamera = Camera.main.orthographicSize * Screen.width/Screen.height; 
		// PositionCamera is the orthographic half-width; e.g. size 5 on a 1080x1920 screen gives
		// 5*1080/1920 = 2.8125, so any x beyond ±2.6125 is culled.
		if (transform.position.x > (PositionCamera - 0.2f)||transform.position.x < - (PositionCamera - 0.2f)) {
			Destroy (this.gameObject);
		}
		transform.GetComponent<BoxCollider2D>().enabled = false;
		// While inactive, Update does not run, so the distance and keep checks wait until another
		// component calls SetActive(true) on this object.
		this.gameObject.SetActive (false); 
	}

	void Update () {
		if (SM.transform.childCount > 0 && transform.position.y - SM.transform.GetChild (0).position.y < -8) {
			Destroy (this.gameObject);
		}
		if (BlocksManager.ElapsedTime > 20) {
			if (RandomValue >=45) {
				Destroy (this.gameObject);
			}
		} else if (RandomValue >=15) {  
			Destroy (this.gameObject);
		}
	}
	void OnCollisionEnter2D(Collision2D Other) { 
		if (Other.transform.CompareTag (SIDES)) {
			Destroy (this.gameObject);
		}
	}
}
