/*
 * Lazily created singleton that holds a MonoBehaviour. The equip states start their coroutines
 * through its Mono, so Mono must be set before any pickup.
 */
using UnityEngine;

public class MonoClass
{
    /// <summary>
    /// 赋值Mono 开启协程
    /// </summary>
    public MonoBehaviour Mono;
    /// <summary>
    /// 单例
    /// </summary>
    private static MonoClass _Instance = null;
    public static MonoClass Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new MonoClass();
            }
            return _Instance;
        }
    }
}
