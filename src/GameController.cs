/*
 * Tracks the current run's score, shows it on screen, and grants one-time medal progress when a
 * threshold is reached. Start resets the shared static score and game time, then Init reads
 * PlayerPrefs to turn off rewards that were already earned, and Guidance shows the guide on first
 * launch. Each Update redraws the score, checks the cumulative total and half the run score
 * against fixed thresholds, and clears the input-debounce flag after one second. Focus changes
 * either spawn a restart window on return or pause audio on leave, unless a flag, the game type or
 * an open medal window stops them.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameController : Reference
{
    #region 写入本地永久的字段
    /// <summary>
    /// PlayerPrefs key that stores 1000 once the 1000 reward is granted, so that Init turns that
    /// reward off in later sessions.
    /// </summary>
    private string StrGoldMax = "StrGoldMax";
    private string StrGoldMin = "StrGoldMin";
    #endregion

    #region 操控礼物赠送只赠送一次
    /// <summary>
    /// PlayerPrefs key whose stored string stays empty until Guidance has run once.
    /// </summary>
    private string GameGuide = "GameGuide";// 游戏引导
    /// <summary>
    /// Stays true while the reward for GoldIndex 1000 is still pending; it is cleared when the
    /// reward is granted or when Init finds it stored.
    /// </summary>
    private bool GoldMax = true; //百
    private bool GoldMin = true; //十
    #endregion

    #region 检验是否继续授予奖励

    /// <summary>
    /// Stays true while the 10000 cumulative medal has not been recorded, so Update records it at
    /// most once per session.
    /// </summary>
    private bool IsScore = true;//爱水量积分10000
    #endregion

    #region Managers程序

    [Header("Managers")]
    public SnakeMovement SM;
    #endregion

    #region Score Management程序

    [Header("Score Management")]
    public Text MenuScoreText;
    /// <summary>
    /// Prefab that Guidance instantiates only on the first run.
    /// </summary>
    public GameObject GuidancePre;//引导界面
    #endregion
    private void Start()
    {
        // The static score is reset before Init and before the first Update, so thresholds are
        // never checked against a previous run's score.
        ScriptStaticClass.GameTime = Time.time;
        ScriptStaticClass.SCORE = 0;
        Init();
        Guidance();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Update grants a reward only while its flag is true, so turning the flags off here stops
        // rewards from repeating across sessions.
        if (PlayerPrefs.GetInt(CumulativeScore) >= 10000) { IsScore = false; }
        if (PlayerPrefs.GetInt(StrGoldMax) >= 1000) { GoldMax = false; }
        if (PlayerPrefs.GetInt(StrGoldMin) >= 500) { GoldMin = false; }
    }
    private void Update()
    {
        MenuScoreText.text = string.Format("分数:{0}", ScriptStaticClass.SCORE);
        // The run's score is added to the stored total without saving it, e.g. stored 9800 plus
        // SCORE 200 reaches 10000 and triggers the medal.
        if ((IsScore) && (PlayerPrefs.GetInt(CumulativeScore) + ScriptStaticClass.SCORE >= 10000))
        {
            HomeMedalPopUpLogic.RecordProgress(MedalType.GodOfLoveMedal,10000);
            IsScore = false;
        }
        // This is integer division, so SCORE 1001 gives 500 and grants the 500 reward, while the
        // 1000 reward needs a SCORE of 2000.
        var GoldIndex = (ScriptStaticClass.SCORE ) /2;
        if ((GoldIndex >= 500) && (GoldMin))
        {
            HomeMedalPopUpLogic.RecordProgress(MedalType.KnightOfValor, 500);
            // Saving the threshold value makes Init turn this reward off in the next session.
            PlayerPrefs.SetInt(StrGoldMin, 500);
            GoldMin = false;
        }
        if ((GoldIndex >= 1000) && (GoldMax))
        {
            HomeMedalPopUpLogic.RecordProgress(MedalType.SwiftHorseMedal, 1000);
            PlayerPrefs.SetInt(StrGoldMax, 1000);
            GoldMax = false;
        }
        //EventInputBool控制防抽搐
        if (ScriptStaticClass.EventInputBool)
        {
            // Frame time adds up while the flag is set, and the flag is cleared once the total
            // reaches one second.
            ScriptStaticClass.TimeEventProp += Time.deltaTime;
            if (ScriptStaticClass.TimeEventProp >= 1f)
            {
                ScriptStaticClass.EventInputBool = false;
            }
        }
    }
    //进入后台会不停报错，切记，出现提示框价值将中重写这个方法
    private void OnApplicationFocus(bool focus)
    {
        #region True
        if (focus)
        {
            Debug.Log("回到前台");
            //不让访问修饰
            if (ScriptStaticClass.NoBackStageAccess)
            {
                // This returns before any restart window is removed or created.
                return;
            }
            //直接进入页面回调会调用它
            if (ScriptStaticClass.VideoFocusBool == true)
            {
                // The flag is used up here, so only the next focus change is skipped; the leave
                // branch clears it the same way.
                ScriptStaticClass.VideoFocusBool = false;
                return;
            }
            // Any existing restart window is removed first, so returning to the game never leaves
            // two of them open.
            if (GameObject.FindWithTag("RestartDown") != null)
            {
                Destroy(GameObject.FindWithTag("RestartDown"));
            }
            // While an object tagged Medal exists, no new restart window is spawned.
            if (GameObject.FindWithTag("Medal") != null)
            {
                return;
            }
            // Stage, missguided, Death and Brick modes never get the restart window.
            if (ScriptStaticClass.SnakeGameType == GameType.Stage)
            { return; }
            if (ScriptStaticClass.SnakeGameType == GameType.missguided)
            { return; }
            if (ScriptStaticClass.SnakeGameType == GameType.Death)
            { return; }
            if (ScriptStaticClass.SnakeGameType == GameType.Brick)
            { return; }

            var go = Instantiate(Resources.Load<Transform>("Windows/RestartDown"));
            // The window is placed 3.5 units below the main camera's height, at x 0.
            go.position = new Vector3(0, Camera.main.transform.position.y - 3.5f, 0);
        }
        #endregion
        #region false
        else
        {
            //不让访问修饰
            if (ScriptStaticClass.NoBackStageAccess)
            {
                return;
            }
            if (ScriptStaticClass.VideoFocusBool == true)
            {
                ScriptStaticClass.VideoFocusBool = false;
                return;
            }
            // On leaving, the game type is checked before the Medal tag and before the window is
            // destroyed, which is the reverse of the return branch.
            if (ScriptStaticClass.SnakeGameType == GameType.Stage)
            { return; }
            if (ScriptStaticClass.SnakeGameType == GameType.missguided)
            { return; }
            if (ScriptStaticClass.SnakeGameType == GameType.Death)
            { return; }
            if (ScriptStaticClass.SnakeGameType == GameType.Brick)
            { return; }
            if (GameObject.FindWithTag("Medal") != null)
            {
                return;
            }

            if (GameObject.FindWithTag("RestartDown") != null)
            {
                Destroy(GameObject.FindWithTag("RestartDown"));
            }
            // Audio is paused only when none of the early returns above apply.
            MyDelegate.AudioPause(true);
        }
        #endregion
    }
    /// <summary>
    /// 游戏引导
    /// </summary>
    private void Guidance()
    {
        // The check relies on the stored string for this key being empty; once the enum name is
        // stored, the guide is not shown again.
        if (PlayerPrefs.GetString(GameGuide) == "")
        {
            Instantiate(GuidancePre).GetComponent<RectTransform>();
            PlayerPrefs.SetString(GameGuide, TheFirTimeGame.True.ToString());//TheFirTimeGame是一个自定义枚举  True
        }
    }
}
