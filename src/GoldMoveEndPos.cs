/*
 * Tweens this object to a given transform's world position over one second, then logs its world
 * and anchored positions.
 */
using UnityEngine;
using DG.Tweening;

public class GoldMoveEndPos : MonoBehaviour
{
        [HideInInspector]
        public Transform Pos;

    private void MoveGold(Transform Offer)
    {
       

        transform.DOMove(Offer.position,1);
        Debug.Log(transform.position + "Transform");
        Debug.Log(GetComponent<RectTransform>().anchoredPosition3D + "RectTransform");
    }



  
}
