using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买道具成功的弹窗: 道具图片弹出, 显示 "+1", 片刻后移除
/// </summary>
public class Propeffect : MonoBehaviour
{
    public RectTransform _Image;//道具图片
    public Text HitText;//道具名+1
    private float StayTime = 1f;//弹窗停留的时间

    void Start()
    {
        _Image.localScale = Vector3.zero;
        _Image.DOScale(Vector3.one, 0.3f);
        // 挂在弹窗的子物体上时移除整个弹窗
        Destroy(transform.parent != null ? transform.parent.gameObject : gameObject, StayTime);
    }
}
