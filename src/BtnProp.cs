/*
 * Runs one prop button. A click plays a scale pulse and a sound, then asks EquipController to
 * apply the prop type. It lowers the count, saves all counts for the current scene to PlayerPrefs,
 * and destroys the button at zero. Pointer enter and exit toggle ScriptStaticClass.EventInputBool,
 * and entering also zeroes TimeEventProp.
 */
using UnityEngine;
using System.Collections; 
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

[RequireComponent(typeof(EventTrigger))]
public class BtnProp : Reference, IPointerEnterHandler,IPointerExitHandler {
	public Image _Image;
	public Text _ItemCnt; 
	private int MedalCount;				//游戏每局获得的勋章数量

	private BurEauPropType _mBurEauPropType;
	private int mItemCnt;

	public BurEauPropType _BurEauPropType {
		get {
			return this._mBurEauPropType;
		}
		set {
			this._mBurEauPropType = value;
		}
	}

	public int ItemCnt {
		get {
			return this.mItemCnt;
		}
		set {
			this.mItemCnt = value;
		}
	}


	void Start () {
		// DoScale keeps the scale from Start, which PropBtnScale returns to after each pulse.
		DoScale = transform.localScale;
	}




	public void RemoveItemCnt() {
		IEPropBtnScale = PropBtnScale();
		StartCoroutine (IEPropBtnScale);

		MyDelegate.AudioStart.Invoke(PROP);
		GameObject.FindWithTag (EQUIPCONTROLLER).GetComponent<EquipController> ().BurEauType (_BurEauPropType);
		ItemCnt -= 1;
		// Update rewrites this label every frame with only the number, replacing the prefixed
		// text.
		_ItemCnt.text = "已有 "+ItemCnt;
		if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN) {  
			// The static array is indexed by the prop enum and saved as each count followed by
			// '@', e.g. [2,0,5] becomes "2@0@5@", the form LoadClass splits.
			TimingMainController.ItemInfo [(int)_BurEauPropType] -= 1;
			string PrStartInfo = "";
			for (int i = 0; i < TimingMainController.ItemInfo.Length; i++) {
				PrStartInfo+=TimingMainController.ItemInfo[i]+"@";
			}
			PlayerPrefs.SetString (ITEMCNT, PrStartInfo);   
		}else if(PlayerPrefs.GetString(SCENE) == CLASSSCENEMAIN){
			ClassMainController.ItemInfo [(int)_BurEauPropType] -= 1;
			string PrStartInfo = "";
			for (int i = 0; i < ClassMainController.ItemInfo.Length; i++) {
				PrStartInfo+=ClassMainController.ItemInfo[i]+"@";
			}
			PlayerPrefs.SetString (ITEMCNT, PrStartInfo);   
		}
		if (ItemCnt<=0) {
			Destroy (this.gameObject);
		}


		// MedalCount belongs to this button instance, so RecordProgress is called with 10 on this
		// button's tenth click and on every click after it.
		MedalCount++; //每点击一次道具勋章就++
		if (MedalCount >= 10)//最多只能显示10个勋章.点击超过10次后勋章数量还是10.不会计数了.
		{
			MedalCount = 10;
			HomeMedalPopUpLogic.RecordProgress(MedalType.YouGotTheXMedal,MedalCount);
		}
	}


	void Update () { 
		_ItemCnt.text =""+ItemCnt;
	}



	//协程：按钮搜索动画
	public System.Collections.IEnumerator IEPropBtnScale;
	private Vector3 DoScale;

	System.Collections.IEnumerator PropBtnScale()
	{
		// Pulses to scale 1 over 0.05 s, waits 0.2 s, then tweens back to DoScale.
		transform.DOScale (new Vector3 (1, 1, 1), 0.05f);
		yield return new WaitForSeconds (0.2f); 
		transform.DOScale (DoScale, 0.05f);
	}

	void OnDestroy () {

		IEPropBtnScale = PropBtnScale();
		StopCoroutine (IEPropBtnScale); 
	}




	public void OnPointerEnter(PointerEventData eventData) {
		ScriptStaticClass.EventInputBool = true;
		ScriptStaticClass.TimeEventProp = 0;
	}

	public void OnPointerExit(PointerEventData eventData) {
		ScriptStaticClass.EventInputBool = false;
	}
}
