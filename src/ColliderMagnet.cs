using UnityEngine;
/// <summary>
/// 吸取食物
/// </summary>
public class ColliderMagnet : Reference
{
    /// <summary>
    /// 方便DestroyObject
    /// </summary>
    public static GameObject ThisGame;
    void Start()
    {
        // Only the latest instance is kept here; Magnet destroys whatever this holds.
        ThisGame = gameObject;
    }
    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="Other"></param>
    void OnTriggerEnter2D(Collider2D Other)
    {
        if (Other.CompareTag(FOOD))
        {
            // Food in range is marked and its collider disabled, so it triggers only once.
            Other.GetComponent<FoodBehavior>().IsNone = true;
            Other.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
