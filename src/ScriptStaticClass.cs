using UnityEngine;

/// <summary>
/// Game state shared across scenes through static properties. It lives as long as the process.
/// </summary>
public static class ScriptStaticClass
{
    /// <summary>
    /// 是否可以碰撞
    /// </summary>
    public static bool IsInvincible { get; set; }

    /// <summary>
    /// 游戏时间
    /// </summary>
    public static float GameTime { get; set; }

    /// <summary>
    /// 游戏分数
    /// </summary>
    public static int SCORE { get; set; }

    public static SceneTypes SceneType { get; set; }

    public static bool SamShareGoldMove { get; set; }


    /// <summary>
    /// The tutorial, resume countdown and timer shown here switch this between Guide, Pause, Play
    /// and Stage.
    /// </summary>
    public static GameType SnakeGameType { get; set; }
    /// <summary>
    /// 金币
    /// </summary>
    public static int GoldCoins { get; set; }
    /// <summary>
    /// 手指按在道具按钮上, 蛇不跟随手指
    /// </summary>
    public static bool EventInputBool { get; set; }
    public static VideoType mVideoType { get; set; }
    /// <summary>
    /// 是否免广
    /// </summary>
    public static bool VideoFocusBool { get; set; }

    /// <summary>
    /// 游戏开始3秒，不允许返回后台
    /// </summary>
    public static bool NoBackStageAccess { get; set; }
    /// <summary>
    /// 复活次数
    /// </summary>
    public static int NumberOfResurrection { get; set; }

    /// <summary>
    /// 道具使用时间
    /// </summary>
    public static float TimeEventProp { get; set; }
}
