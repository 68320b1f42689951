/*
 * Applies pickup effects to the snake and animates their on-screen feedback. Start finds the snake
 * by tag and wraps it in six EquipState subclasses. It subscribes each one's EquipEnter and
 * EquipExecute to the shared static delegates. A pickup call then broadcasts its EquipType to all
 * six, and Update ticks all six every frame until OnDestroy unsubscribes them. DelColliderPos and
 * _DelayPropsType carry where and how a delay prop was collected into InstantiateDel, which adds
 * time to the timing controller.
 */
using UnityEngine;
using DG.Tweening;
using System;
public class EquipController : Reference
{
    [HideInInspector]
    public static Vector3 DelColliderPos = Vector3.zero;

    [HideInInspector]
    public DelayPropsType _DelayPropsType;//吃的时候计时量

    public Transform mBoom;
    public Transform _ColliderMan;//吸铁石
    public Transform _EquipText;//道具文字

    public Transform DelayProps;//延时道具Prefabs

    [Header("出现道具提示的起始位置")]
    public float StartText = 3f;
    [Header("出现道具提示的结束位置")]
    public float EndText = 4.5f;
    [Header("起始位置到结束位置所用的时间")]
    public float EquipMoveTextTime = 0.5f;
    [Header("结束位置停留的时间")]
    public float EndTime = 1f;
    /// <summary>
    /// Indexed by (int)EquipType, so the order of its entries must follow that enum's values.
    /// </summary>
    private string[] _EqText = new string[] { "吸铁石", "爆破", "加速", "减速", "无敌", "延时" };
    /// <summary>
    /// Indexed by (int)BurEauPropType. It has five entries against six in _EqText because that mode
    /// has one type fewer.
    /// </summary>
    private string[] _BurTypeText = new string[] { "吸铁石", "爆破", "减速", "无敌", "延时" };

    private SnakeMovement _SM;
    private Delayed _Delayed;
    private Invincible _Invincible;
    private SpeedCut _SpeedCut;
    private SpeedUp _SpeedUp;
    private Magnet _Magnet;
    private Dynamite _Dynamite;

    private void Start()
    {
        _DelayPropsType = DelayPropsType.EatDelay;
        DelColliderPos = Vector3.zero;
        MonoClass.Instance.Mono = this;
        _EquipText.gameObject.SetActive(false);
        _SM = GameObject.FindGameObjectWithTag(SNAKEMANAGER).GetComponent<SnakeMovement>();
        _Delayed = new Delayed(_SM);
        _Invincible = new Invincible(_SM);
        _SpeedCut = new SpeedCut(_SM);
        _SpeedUp = new SpeedUp(_SM);
        _Magnet = new Magnet(_SM);
        _Dynamite = new Dynamite(_SM);
        #region 装备触发
        // These are static multicast delegates, so every Start adds another full set of handlers.
        // Each set must be removed again in OnDestroy.
        MyDelegate.EquipDelegate += _Delayed.EquipEnter;
        MyDelegate.EquipDelegate += _Invincible.EquipEnter;
        MyDelegate.EquipDelegate += _SpeedCut.EquipEnter;
        MyDelegate.EquipDelegate += _SpeedUp.EquipEnter;
        MyDelegate.EquipDelegate += _Magnet.EquipEnter;
        MyDelegate.EquipDelegate += _Dynamite.EquipEnter;
        #endregion

        #region 装备执行中
        MyDelegate.EquipDelegateExecute += _Delayed.EquipExecute;
        MyDelegate.EquipDelegateExecute += _Invincible.EquipExecute;
        MyDelegate.EquipDelegateExecute += _SpeedCut.EquipExecute;
        MyDelegate.EquipDelegateExecute += _SpeedUp.EquipExecute;
        MyDelegate.EquipDelegateExecute += _Magnet.EquipExecute;
        MyDelegate.EquipDelegateExecute += _Dynamite.EquipExecute;
        #endregion
    }

    /// <summary>
    /// 生成炸弹
    /// </summary>
    public void InstantiateDyn()
    {
        Transform BoomInstantiate = Instantiate(mBoom);
        BoomInstantiate.SetParent(Camera.main.transform);
        BoomInstantiate.localPosition = new Vector3(0, 0, 10);
        Vector2 LocalPos = new Vector2(0f, 0f);
        // Gives half the visible width in world units, since orthographicSize is half the view
        // height. For example, size 5 at 1080x1920 gives 2.8125, so x falls between about -0.81
        // and 0.81.
        var orth = Camera.main.orthographicSize * Screen.width / Screen.height;
        LocalPos.x = UnityEngine.Random.Range(-orth + 2, orth - 2);
        LocalPos.y = UnityEngine.Random.Range(1f, 2f);
        BoomInstantiate.DOLocalMove(new Vector3(LocalPos.x, LocalPos.y, 10), 0.4f);
    }

    /// <summary>
    /// 生成吸铁石
    /// </summary>
    public void InstantiateMag()
    {
        Transform m_Magnet = Instantiate(_ColliderMan);
        m_Magnet.SetParent(Camera.main.transform);
        m_Magnet.localPosition = new Vector3(0, 0, 10);
    }

    /// <summary>
    /// 生成延时道具
    /// </summary>
    public void InstantiateDel()
    {
        Transform DelayInstantiate = Instantiate(DelayProps);
        // The world position is set before parenting, and SetParent keeps it. The flight therefore
        // starts where the prop was collected.
        DelayInstantiate.position = DelColliderPos;
        DelayInstantiate.SetParent(Camera.main.transform);
        // Copied into a local so that the callback, which runs one second later, uses the value
        // from spawn time even if another pickup changes the field.
        DelayPropsType DelayType = _DelayPropsType;//生成时的计时量
        Sequence sequence = DOTween.Sequence();
        sequence.Append(DelayInstantiate.DOLocalMove(new Vector3(2.94f, 5.92f, 10), 0.8f))
                  .Append(GameObject.FindWithTag(GAMECONTROLLER).GetComponent<TimingMainController>().TimeText.transform.DOScale(new Vector3(2, 2, 2), 0.2f))
                  .AppendCallback(() =>
                  {
                      TimingMainController.AddTimeCount((int)DelayType);
                  })
                  .Append(GameObject.FindWithTag(GAMECONTROLLER).GetComponent<TimingMainController>().TimeText.transform.DOScale(new Vector3(1, 1, 1), 0.2f));
    }

    private void Update()
    {
        MyDelegate.EquipDelegateExecute();
    }

    /// <summary>
    /// 处理经典道具
    /// </summary>
    /// <param name="_EquipType"></param>
    public void EquipTriggerCallback(EquipType _EquipType)
    {
        if (GameObject.FindGameObjectWithTag(SNAKEMANAGER) != null)
        {
            _DelayPropsType = DelayPropsType.EatDelay;
            MyDelegate.EquipDelegate(_EquipType);
            MyDelegate.AudioStart(PROP);
            _EquipText.gameObject.SetActive(true);
            _EquipText.GetComponent<TextMesh>().text = _EqText[(int)_EquipType];
            _EquipText.localPosition = new Vector3(0, StartText, 10);
            // The text rises from StartText to EndText in EquipMoveTextTime, waits EndTime, then
            // hides. With the defaults that is 0.5 + 1 = 1.5 s.
            Sequence sequence = DOTween.Sequence();
            sequence.Append(_EquipText.DOLocalMove(new Vector3(0, EndText, 10), EquipMoveTextTime))
                    .AppendInterval(EndTime)
                       .AppendCallback(() =>
                       {
                           _EquipText.gameObject.SetActive(false);
                       });
        }
    }

    /// <summary>
    /// 处理冰川道具
    /// </summary>
    /// <param name="_BurEauType"></param>
    public void BurEauType(BurEauPropType _BurEauType)
    {
        if (GameObject.FindGameObjectWithTag(SNAKEMANAGER) != null)
        {
            // A delay prop spawned after this pickup adds the Clickdelay amount instead of
            // EatDelay.
            _DelayPropsType = DelayPropsType.Clickdelay;
            // Values 0 and 1 pass through unchanged, and so does Dynamite. Any other value is
            // shifted up by one to skip the EquipType that this mode lacks. For example, 2 becomes
            // 3.
            EquipType _EqType = (int)_BurEauType <= 1 ? (EquipType)_BurEauType : (_BurEauType == BurEauPropType.Dynamite ? (EquipType)_BurEauType : (EquipType)(_BurEauType + 1));
            MyDelegate.EquipDelegate(_EqType);
            _EquipText.gameObject.SetActive(true);
            _EquipText.GetComponent<TextMesh>().text = _BurTypeText[(int)_BurEauType];
            _EquipText.localPosition = new Vector3(0, StartText, 10);
            Sequence sequence = DOTween.Sequence();
            sequence.Append(_EquipText.DOLocalMove(new Vector3(0, EndText, 10), EquipMoveTextTime))
                    .AppendInterval(EndTime)
                    .AppendCallback(() =>
                    {
                        _EquipText.gameObject.SetActive(false);
                    });
        }
    }

    //取消订阅
    private void OnDestroy()
    {
        #region 装备触发
        // Must mirror the subscriptions in Start. Otherwise the static delegates keep this
        // controller's effects and a later Update would still run them.
        MyDelegate.EquipDelegate -= _Delayed.EquipEnter;
        MyDelegate.EquipDelegate -= _Invincible.EquipEnter;
        MyDelegate.EquipDelegate -= _SpeedCut.EquipEnter;
        MyDelegate.EquipDelegate -= _SpeedUp.EquipEnter;
        MyDelegate.EquipDelegate -= _Magnet.EquipEnter;
        MyDelegate.EquipDelegate -= _Dynamite.EquipEnter;
        #endregion

        #region 装备执行中
        MyDelegate.EquipDelegateExecute -= _Delayed.EquipExecute;
        MyDelegate.EquipDelegateExecute -= _Invincible.EquipExecute;
        MyDelegate.EquipDelegateExecute -= _SpeedCut.EquipExecute;
        MyDelegate.EquipDelegateExecute -= _SpeedUp.EquipExecute;
        MyDelegate.EquipDelegateExecute -= _Magnet.EquipExecute;
        MyDelegate.EquipDelegateExecute -= _Dynamite.EquipExecute;
        #endregion
    }
}

/// <summary>
/// The base for effect states. Both hooks default to no-ops, so a subclass overrides only the ones
/// it needs. SM is the snake the state acts on.
/// </summary>
public abstract class EquipState
{
    public SnakeMovement SM
    {
        get;
        set;
    }

    /// <summary>
    /// 装备状态
    /// </summary>
    /// <param name="_EquipType"></param>
    public virtual void EquipEnter(EquipType _EquipType) { }

    /// <summary>
    /// 装备执行状态
    /// </summary>
    public virtual void EquipExecute() { }
}
