/*
 * Destroys its own GameObject 1.1 seconds after Start.
 */
using UnityEngine;
/// <summary>
/// 时间道具
/// </summary>
public class DelayProps : MonoBehaviour
{
    void Start()
    {
        Destroy(this.gameObject, 1.1f);
    }
}
