/*
 * Each frame activates the first 15 children of this transform and enables their BoxCollider2D;
 * later children are left as they are.
 */
using UnityEngine;

public class BlockConstManager : MonoBehaviour { 
	void Update () {
		for (int i = 0; i < transform.childCount; ++i) {
			if (i < 15) {
				transform.GetChild (i).gameObject.SetActive (true);
				transform.GetChild (i).GetComponent<BoxCollider2D> ().enabled = true; 
			} 
		}
	} 
}
