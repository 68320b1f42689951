/*
 * Pins the bar container to the origin, publishes its transform through the static BarDestary and
 * empties the static SimpleBoxPositions on start; each frame it activates the first 15 children
 * and enables their BoxCollider2D.
 */
using UnityEngine;
using System.Collections.Generic; 

public class BarManager : MonoBehaviour {
	public static Transform BarDestary; 
	[HideInInspector]
	public static List<Vector3> SimpleBoxPositions= new List<Vector3>(); //Contains possible positions to spawn Snake SizeIncrease

	void Start() {
		transform.position = Vector3.zero; 
		BarDestary = transform;  
		SimpleBoxPositions.Clear (); 
	}

	void Update () {
		for (int i = 0; i < BarDestary.childCount; ++i) {
			if (i < 15) {
				BarDestary.GetChild (i).gameObject.SetActive (true);
				BarDestary.GetChild (i).GetComponent<BoxCollider2D> ().enabled = true; 
			} 
		}
	}
}
