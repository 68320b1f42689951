/*
 * On start, LoadClass parses the '@'-separated counts saved under ITEMCNT into the static
 * ItemInfo, which BtnProp decrements and re-saves. It builds a BtnProp under _Tran for each
 * nonzero count except Attract, taking sprite, count and type from the index and wiring the click
 * to RemoveItemCnt. With nothing saved, no buttons are built and ItemInfo is left unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

//【道具】
//拿取和使用道具，设置相应的道具类型 

public class ClassMainController :Reference{
	private string[] ItemCntInfo;  //所有的道具数量
	private List<int> ItemCnt  = new List<int>();//当前拥有的道具
	public GameObject BtnProp;  //道具预制体
	public Sprite[] _Sprite;    //道具图片
	public Transform _Tran;     //道具父节点
	public static int[] ItemInfo=null;  //当前拥有的道具 

	void Start () {
		LoadClass ();
	}

	//道具初始化
	public void LoadClass(){
		if (PlayerPrefs.GetString (ITEMCNT) != "") {  //首次游戏获得初始化的道具
			ItemCntInfo = PlayerPrefs.GetString (ITEMCNT).Split ('@') ;  //切割道具数据类型
			// The saved string ends in '@', so Split leaves an empty last element that Length-1
			// skips; "2@0@5@" yields 2, 0 and 5, and a non-numeric entry makes int.Parse throw.
			for (int i = 0; i < ItemCntInfo.Length-1; i++) {
				ItemCnt.Add (int.Parse (ItemCntInfo [i])); 
			}
			ItemInfo = new int[ItemCnt.Count];  
			for (int i = 0; i < ItemCnt.Count; i++) {  
				ItemInfo[i]=ItemCnt[i];   
				if (ItemCnt [i] != 0&&i!=(int)BurEauPropType.Attract) {
					GameObject BtnProps = Instantiate (this.BtnProp);  
					BtnProps.transform.SetParent (_Tran); 
					BtnProps.transform.localScale = Vector3.one;  
					// _Sprite needs an entry for every index that has a nonzero count.
					BtnProps.GetComponent<BtnProp> ()._Image.sprite = _Sprite [i];
					BtnProps.GetComponent<BtnProp> ().ItemCnt = ItemCnt [i]; 
					BtnProps.GetComponent<BtnProp> ()._BurEauPropType = (BurEauPropType)i;
					BtnProps.GetComponent<Button> ().onClick.AddListener (BtnProps.GetComponent<BtnProp> ().RemoveItemCnt);   
				}
			}  
		}  
	}
}
