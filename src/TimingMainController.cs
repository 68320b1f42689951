/*
 * Runs the timed mode. It parses the item counts saved by MallProps, adds a prop button for each
 * nonzero count, sets the clock to 121 seconds and starts it. StartTimeCount is published through
 * MyDelegate.TimingAction, which lets RestartDown pause and resume the clock. Each second the
 * static count drops by one. At zero the game switches to Stage and the game-over scene loads
 * additively.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimingMainController : Reference
{
    /// <summary>
    /// 秒
    /// </summary>
    [SerializeField] private static int TimeCount;
    public static int _TimeCount
    {
        get
        {
            return TimeCount;
        }
        set
        {
            TimeCount = value;
        }
    }
    /// <summary>
    /// 显示游戏时间
    /// </summary>
    public Text TimeText;
    /// <summary>
    /// 从本地拿到的数据
    /// </summary>
    List<int> ItemCnt = new List<int>();
    /// <summary>
    /// 拆分存储所得数据
    /// </summary>
    private string[] ItemCntInfo;
    /// <summary>
    /// 道具面板实例
    /// </summary>
    public GameObject BtnProp;

    public bool IsCounting { get;  set;}

    public Sprite[] _Sprite;

    public Transform _Tran;

    public static int[] ItemInfo;
    void Start()
    {
        LoadTiming();
    }

    /// <summary>
    /// 整理商场数据
    /// </summary>
    void LoadTiming()
    {
        ItemCntInfo = PlayerPrefs.GetString(ITEMCNT).Split('@');

        // The saved string ends with @, so Split leaves an empty last entry that this bound skips:
        // 2@0@5@ gives 2, 0 and 5.
        for (int i = 0; i < ItemCntInfo.Length - 1; i++)
        {
            ItemCnt.Add(int.Parse(ItemCntInfo[i]));
        }
        ItemInfo = new int[ItemCnt.Count];
        for (int i = 0; i < ItemCnt.Count; i++)
        {
            ItemInfo[i] = ItemCnt[i];
            if (ItemCnt[i] != 0)
            {
                var index = Instantiate(BtnProp);
                index.transform.SetParent(_Tran);
                index.transform.localScale = Vector3.one;
                index.GetComponent<BtnProp>()._Image.sprite = _Sprite[i];
                index.GetComponent<BtnProp>().ItemCnt = ItemCnt[i];
                // The item's array position becomes its prop type, so the saved order must match
                // BurEauPropType and _Sprite.
                index.GetComponent<BtnProp>()._BurEauPropType = (BurEauPropType)i;
                index.GetComponent<Button>().onClick.AddListener(index.GetComponent<BtnProp>().RemoveItemCnt);
            }
        }
        // Starts at 121 because each tick decrements before displaying, so the first value shown
        // is 120 s.
        _TimeCount = 121;
        TimeText.text = "";
        MyDelegate.TimingAction = StartTimeCount;
        MyDelegate.TimingAction(true);


    }
    /// <summary>
    /// 添加时间
    /// </summary>
    /// <param name="Count"></param>
    public static void AddTimeCount(int Count) {
        // Adds to the shared static count, which the countdown reads on its next tick.
        _TimeCount += Count;
    }
    /// <summary>
    /// 开启或停止计时
    /// </summary>
    /// <param name="_bool"></param>
    public void StartTimeCount(bool _bool)
    {
        if (_bool)
        {
            IsCounting = true;
            // The coroutine is started by name so that StopCoroutine with the same string can stop
            // it.
            StartCoroutine("StartEndTimerCount");
        }
        else
        {
            IsCounting = false;
            StopCoroutine("StartEndTimerCount");
        }
    }
    /// <summary>
    ///  开启计时
    /// </summary>
    /// <returns></returns>
    public IEnumerator StartEndTimerCount()
    {
        while (IsCounting)
        {
            _TimeCount--;

            // At zero the game-over scene is loaded additively on top. The loop exits after this
            // tick because IsCounting is false.
            if (_TimeCount <= 0)
            {
                IsCounting = false;
                ScriptStaticClass.SnakeGameType = GameType.Stage;
                MyDelegate.AudioStart(TIMINGOOD);
                SceneManager.LoadScene(SCENEGAMEOVER, LoadSceneMode.Additive);
                yield return null;
            }
            TimeText.text = _TimeCount + " s";
            yield return new WaitForSeconds(1);
        }
    }
}
