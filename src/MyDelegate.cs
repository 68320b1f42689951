/// <summary>
/// Holds the static delegate fields that connect the game's systems. They cover equipment pickups
/// and per-frame effect ticks, snake death and revival, ad load, play and unload, sound effects and
/// background audio, timing-mode events, and scene, gold and video callbacks. Each field is null
/// until a component assigns or subscribes to it. Invoking a null delegate directly throws
/// NullReferenceException, so subscribers must be in place before callers fire it.
/// </summary>
public class MyDelegate
{
    #region 委托
    public delegate void EquipTrigger(EquipType _EquipType);//经典模式
    public static EquipTrigger EquipDelegate;//经典模式

    public delegate void EquipExecute();
    public static EquipExecute EquipDelegateExecute;//执行中

    public delegate void EquipDeath();
    public static EquipDeath EquipDeathDelegate;//蛇死亡委托

    public delegate void AdvertLoad();
    public static AdvertLoad AdvertDelegateLoad;//广告加载

    public delegate void AdvertPlay();
    public static AdvertPlay AdvertDelegatePlay;//广告播放

    public delegate void mAdvertUnload();
    public static mAdvertUnload AdvertDelegateUnload;//广告退出

    public delegate void mAudio(string Name);
    public static mAudio AudioStart;//播放音效

    public delegate void mAudioSourcePlay(bool IsPlay);
    public static mAudioSourcePlay AudioSourcePlay;//背景音开关

    public delegate void mAudioPause(bool IsPause);
    public static mAudioPause AudioPause;//背景音暂停

    public delegate void mTimingAction(bool _bool);
    public static mTimingAction TimingAction;//计时模式计时事件

    public delegate void SceneAsync();
    public static SceneAsync NextSceneAsync;

    public delegate void mGoldMove();
    public static mGoldMove GoldMove;

    public delegate void mVideoXmlCount(int ID);
    public static mVideoXmlCount VideoXmlCount;

    public delegate void mVideoSkin();
    public static mVideoSkin VideoSkin;
    #endregion
}
