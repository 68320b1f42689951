/*
 * Food pickup. Start rolls an amount, sets its label and sprite, then hides itself until a manager
 * reactivates it. Each frame it is destroyed once it is more than 7 units below the snake's first
 * child. While IsNone is set, it flies toward a point OffsetY above that child and enables its
 * collider on arrival. Overlapping a box, block, prop, food or advert brick destroys it.
 */
using UnityEngine;

public class FoodBehavior :Reference{
	[Header("Snake Manager")]
	private SnakeMovement SM;
	[HideInInspector]
	public int foodAmount;
	[HideInInspector]
	public bool IsNone;

	[Header("Color Management")]
	public Sprite[] spriteBG;
	private int colorNumber;

	[Header("金币飞行的速度")]
	public float Speed=5;
	[Header("金币飞到蛇头的偏移量 ")]
	public float OffsetY=0.5f;
	[Header("分数在方块上方的距离")]
	public float FoodOffsetY;

	private int foodChange;
	void Start () {
		//调整数字的位置
		GetComponentInChildren<TextMesh> ().transform.localPosition+= new Vector3(0,FoodOffsetY,0);
		//Fetch the Snake Manager
		SM = GameObject.FindGameObjectWithTag (SNAKEMANAGER).GetComponent<SnakeMovement> ();

		// The int overload excludes 7, so the amount is 1 to 6.
		foodAmount = Random.Range (1, 7);
		//顺下来的金币分数比例增加了
	
		foodChange = Random.Range (0, 10);
		// Rolls 0 to 6 keep the plain amount; 7 to 9 double it only in the timing scene, so 4
		// becomes 8, labelled "4X2".
		if (foodChange <7) {
			GetComponentInChildren<TextMesh> ().text = "" + foodAmount;
		}else if (PlayerPrefs.GetString (SCENE) == TIMINGSCENEMAIN) {
			GetComponentInChildren<TextMesh> ().text = "" + foodAmount+"X2";
			foodAmount *=2;
		}else {
			GetComponentInChildren<TextMesh> ().text = "" + foodAmount;
		}
		SetBoxColor (); 
		// Update, including the distance cull, runs only after another component reactivates this
		// object.
		this.gameObject.SetActive (false);
	}

	void Update() {
		if (SM.transform.childCount > 0 && transform.position.y - SM.transform.GetChild (0).position.y < -7) {
			Destroy (this.gameObject);
		}
		if (SM.transform.childCount > 0 && IsNone) {
			// MoveTowards moves at most Speed*deltaTime per frame, e.g. about 0.083 at speed 5 and
			// 60 fps, so the collider turns on within 0.1 of the target.
			transform.position = Vector3.MoveTowards (transform.position, SM.transform.GetChild(0).position + new Vector3 (0, OffsetY, 0), Time.deltaTime * this.Speed);
			if (Vector3.Distance (transform.position, SM.transform.GetChild(0).position + new Vector3 (0, OffsetY, 0)) < 0.1f) {
				GetComponent<BoxCollider2D> ().enabled = true;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D Other) { 
		if (Other.CompareTag(BOX)||Other.CompareTag(SIMPLEBOX)||Other.CompareTag (PROP)||Other.CompareTag (FOOD)||Other.CompareTag(Reference.AdvertisingBrick)) {
			Destroy (this.gameObject);
		}
	}

	//Method for color randomization
	public void SetBoxColor(){
		// The int overload excludes Length, so any sprite in spriteBG can be chosen.
		colorNumber = UnityEngine.Random.Range (0, spriteBG.Length);
		GetComponent<SpriteRenderer>().sprite = spriteBG [colorNumber];
	}
}
