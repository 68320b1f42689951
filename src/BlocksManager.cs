/*
 * Spawns level content ahead of the snake's first child. Awake seeds five block rows. Update adds
 * a five-box barrier row after each climb of more than minSpawnDist, and after 3 seconds adds
 * block rows at random intervals. Each block row records two random column positions: a block goes
 * on one, and a prop or advert brick may go on the other, with food in a third column. A private
 * position list rejects rows that reuse a recorded spot.
 */
using UnityEngine;
using System.Collections.Generic; 

public class BlocksManager : Reference {
	[Header("Snake Manager")]
	public SnakeMovement SM;
	[Header("Block Prefab")]
	public GameObject BlockPrefab = null,BoxPrefab=null,prop=null,AdveBrick=null;     //BoxPrefab,盒子预制体；prop道具块預制体
	public GameObject FoodPrefab;    //食物预制体
	[Header("Time to spawn Management")]
	private  float maxSpawnTime = 0.8f;
	private float thisTime=0.0f,randomTime=0.0f;    //thisTime用于减少方块出现是重叠的概率；fetchMinSpawnTime random Value for fetching the Spawning Range
	[Header("Snake Values for Spawning")]
	private int minSpawnDist = 10;
	public static float ElapsedTime { get; set; }
	private Vector2 previousSnakePos;

	public Transform BlockSetPr;
	private  List<Vector3> SimpleBoxPositions = new List<Vector3>();  //用来保存. 所有的方块位置是唯一的.

	//方块位置是唯一的. 检测要出现的次方块是否已经包含过了 
	[Header("道具出现的概率")]
	public  int netWork=3; 
	public  int MaxWork=50;

	private float BrickTime=0;  //保存时间点
	private bool IsBrick=false;  
	void Awake() {
		// Only even i pass, so rows spawn with Index 6, 8, 10, 12 and 14, staggering their heights
		// above the head.
		for (int i = 6; i < 16; i++) {
			if (i % 2== 0) { //生成不同行数的Block
				SpawnBlock (i);    
			}
		}
		randomTime = Random.Range (0,maxSpawnTime);    
		// Resetting this static also restores the early keep chance in AutoDestroyBar, which
		// compares it with 20.
		ElapsedTime = 0;
		thisTime = 0;
	}

	void Update () {  
		// While a RestartDown-tagged object exists or the game type is not Play, nothing spawns
		// and ElapsedTime does not advance.
		if (GameObject.FindWithTag ("RestartDown") != null) {
			return;
		}
		if (ScriptStaticClass.SnakeGameType != GameType.Play) {
			return;
		}
		//Spawn Obstacle Box
		if (SM.transform.childCount > 0 && SM.transform.GetChild(0).position.y - previousSnakePos.y > minSpawnDist) {
			// SpawnBarrier moves previousSnakePos to the head, so with minSpawnDist 10 a barrier
			// row follows each 10-unit climb; from the default zero, the first row comes once the
			// head passes y 10.
			SpawnBarrier (); 
		}
		//Spawn the Actual Stuff 
		ElapsedTime += Time.deltaTime;
		// ElapsedTime is static and reset in Awake; rows start spawning 3 seconds after it.
		if (BlocksManager.ElapsedTime > 3) {
			thisTime += Time.deltaTime;
			// thisTime counts time since the last row; with randomTime 0.5 a row spawns after
			// about 0.5 s, then a new threshold between 0 and 0.8 is drawn.
			if (thisTime >= randomTime) {
				SpawnBlock (10);
				thisTime = 0;
				randomTime = Random.Range (0, maxSpawnTime);
			}
		}  
		BoxUpdate ();  //调整显示数量
	}
	//Method for Managing the Duplicates
	public void BoxUpdate() { 
		// Objects whose own Start hides them, such as food spawned under this transform, come back
		// here only while they are among the first 15 children.
		for (int i = 0; i < transform.childCount; ++i) {
			if (i < 15) {
				transform.GetChild (i).gameObject.SetActive (true);
				transform.GetChild (i).GetComponent<BoxCollider2D> ().enabled = true; 
   
			} 
		} 
	}
	//Method for Spawning Obstacle Boxes
	public void SpawnBarrier() {
		//相机宽度
		float LenPs = Camera.main.orthographicSize * Screen.width / Screen.height / 5;
		//生成-2~2个位置 
		for (int j = -2; j < 3; j++) {
			// LenPs is a fifth of the half-width, so j from -2 to 2 gives five columns; a
			// half-width of 2.8125 gives LenPs 0.5625 and x of -2.25, -1.125, 0, 1.125 and 2.25.
			float DataX = 2 * j * LenPs;  //宽度修改
			float DataY = 0;

			if (SM.transform.childCount > 0) {
				// The head y is truncated before the offsets are added, e.g. 12.7 gives 12 + 1.125
				// + 10 = 23.125, which is then scaled by offSetEndPos; with no snake children the
				// row stays at y 0.
				DataY = (int)SM.transform.GetChild (0).position.y + LenPs * 2 + 10;
				DataY = offSetEndPos (DataY);
			}
			Vector3 BlockPosition = new Vector3 (DataX, DataY, 0);  
			GameObject SIMPLES = Instantiate (BoxPrefab, BlockPosition, Quaternion.identity , this.transform);
			// Reparenting to BlockSetPr takes the box out of this transform, so BoxUpdate does not
			// count it.
			SIMPLES.transform.SetParent(BlockSetPr);

			//判断落下的块是否重叠
			// A box on an already recorded position is destroyed.
			for (int i = 0; i < SimpleBoxPositions.Count; i++) {
				if (BlockPosition == SimpleBoxPositions [i]) {
					Destroy (SIMPLES);
				} 
			}
			// The position is added even when it was a duplicate, so the list grows by five per
			// barrier row and nothing in this class removes entries.
			SimpleBoxPositions.Add (BlockPosition);

			if (SM.transform.childCount > 0) {
				// The same head position is assigned on all five passes; it becomes the baseline
				// for the next barrier.
				previousSnakePos = SM.transform.GetChild (0).position;
			}
		} 
	}



	//Method for Spawning SimpleBlocks
	//smaller box that are pass debris 
	public void SpawnBlock(int Index) {
		bool Puts=true;
		//相机宽度
		float ScrW= Camera.main.orthographicSize * Screen.width / Screen.height / 5;
		//生成左右的两个方块
		int RandomColIndex; 
		// The int overload excludes 3, so columns run from -2 to 2; the two picks may match,
		// making both positions equal.
		RandomColIndex = Random.Range (-2, 3);
		int RandomColIndex1 = Random.Range (-2, 3);

		float xPositionOffset=2 * RandomColIndex * ScrW ;//偏移数值
		float xPositionOffset1=2 * RandomColIndex1 * ScrW ;//偏移数值
		//距离头部的偏移量
		float yPositionOffset = 0; 
		if (SM.transform.childCount > 0) {
			yPositionOffset = (int)SM.transform.GetChild (0).position.y+ScrW * 2 +Index; 
			yPositionOffset = offSetEndPos (yPositionOffset);
		}
		Vector3 BlockPosition = new Vector3(xPositionOffset1 ,yPositionOffset,0);   
		Vector3 SSBlockPosition = new Vector3(xPositionOffset,yPositionOffset,0);  
		//判断当前是否重复
		for (int i = 0; i < SimpleBoxPositions.Count; i++) {
			// If either position was used before, the whole row is skipped, including food, prop
			// and advert brick.
			if (BlockPosition == SimpleBoxPositions [i]||SSBlockPosition== SimpleBoxPositions [i]) {
				Puts = false;
			}
		}

		if (Puts == true) {
			
			//保存.当前新生成的刚购
		 SimpleBoxPositions.Add (BlockPosition);
			SimpleBoxPositions.Add (SSBlockPosition);
		//生成绿色的蛇身
			GameObject spawnedSS = Instantiate (BlockPrefab, BlockPosition, Quaternion.identity , this.transform);   
		spawnedSS.name = SIMPLEBOX;
			spawnedSS.tag = SIMPLEBOX;
			spawnedSS.layer = LayerMask.NameToLayer ("Default");
		spawnedSS.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;



		// Random.Range(0, MaxWork) yields 0 to MaxWork-1, so with the defaults a prop appears in 3
		// of 50 rows.
		if (Random.Range (0, MaxWork) < netWork) { 
				Instantiate (prop, SSBlockPosition, Quaternion.identity , this.transform); 
			} 
		//生成食物, 与方块不同列
		Instantiate (FoodPrefab, new Vector3 (2 * ((RandomColIndex1 + Random.Range (1, 5) + 2) % 5 - 2) * ScrW, yPositionOffset, 0), Quaternion.identity , this.transform);
		//生成广告砖块
		if ((int)(Time.time - ScriptStaticClass.GameTime) % 240 ==0) {
			if (BrickTime ==0) {
				Instantiate (AdveBrick, SSBlockPosition, Quaternion.identity , this.transform);
				BrickTime = Time.time;
				IsBrick = true;
			}
		}
		// This check runs only when a row spawns, so the clear happens on the first row at least a
		// second after the brick.
		if (IsBrick&&(Time.time - BrickTime) >= 1) {
			IsBrick = false;
			BrickTime = 0;
		}
	}
}
	/// <summary>
	/// Integer division gives ratio 1 for height/width from 1 to under 2 and 2 from 2 to under 3.
	/// Every matching branch multiplies in turn: ratio 1 applies five factors, about 1.494 in
	/// total, so 23.125 becomes about 34.54. Ratio 2 applies three factors, about 1.218. Any other
	/// ratio leaves y unchanged.
	/// </summary>
	private float offSetEndPos(float y ) { 
		if(Screen.height/Screen.width==1)
		{
			y *= 1.42f; 
		}
		if(Screen.height/Screen.width==2)
		{
			y *= 1.35f; 
		}
		if(Screen.height/Screen.width==1)
		{
			y *= 0.92f; 
		}
		if(Screen.height/Screen.width==1)
		{
			y *= 1.18f; 
		}
		if(Screen.height/Screen.width==1)
		{
			y *= 1.02f; 
		}
		if(Screen.height/Screen.width==2)
		{
			y *= 0.96f; 
		}
		if(Screen.height/Screen.width==1)
		{
			y *= 0.95f; 
		}
		if(Screen.height/Screen.width==2)
		{
			y *= 0.94f; 
		}

		return y;
	}
}
