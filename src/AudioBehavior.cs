/*
 * Plays one-shot sound effects chosen by name. Start stores AudioClassPlay in
 * MyDelegate.AudioStart, so other scripts trigger sounds through that delegate. The AudioCon
 * preference decides whether anything sounds: 2 plays the clip picked from mAudioClip and 1 stops
 * the effect source.
 */
using UnityEngine;

/// <summary>
/// 个人认为是音效控制器
/// </summary>
public class AudioBehavior : Reference
{
    AudioSource Aud;

    /// <summary>
    /// 给每一个触发的游戏动画设置了对应的音效/在面板上手动导入，配置顺序是代码执行由上往下的配置。
    /// </summary>
    [Header("0吃到小方"), Header("1道具文字"), Header("2死掉音效"),
        Header("3计时结束"), Header("4碰撞方块"), Header("5点击按钮"),
        Header("6复活音效"), Header("7购买成功"), Header("8购买弹窗"),
        Header("9有新纪录"), Header("10结束收钱"), Header("11炸弹爆炸"),
        Header("12后台计时")]
    public AudioClip[] mAudioClip;

    private void Start()
    {
        Aud = GetComponent<AudioSource>();
        // This is a plain assignment, so only the most recently started AudioBehavior receives
        // AudioStart calls.
        MyDelegate.AudioStart = AudioClassPlay;
    }
    /// <summary>
    /// 用来判断当前音效是否播放，给交火用的
    /// </summary>
    public void AudioClassPlay(string _Name)
    {
        //判断游戏背景是否处在播放状态中，/如果是，它默认为1
        if (PlayerPrefs.GetInt(Reference.AudioCon) == 2)
        {
            //暂切换执行动画，目前执行的内容有，
            switch (_Name)
            {
                // Each case only swaps the clip, so a name that matches no case keeps the previous
                // clip, which is then replayed below. Indexes follow the inspector headers above,
                // so the array needs at least 13 entries.
                case Reference.FOOD:
                    Aud.clip = mAudioClip[0];
                    break;
                case Reference.PROP:
                    Aud.clip = mAudioClip[1];
                    break;
                // Death and timer end also call AudioSourcePlay(false). When sound is on, this
                // stops the background music held by AudioClass.
                case Reference.DEAD:
                    //暂停与继续背景想一块的切换
                    MyDelegate.AudioSourcePlay(false);
                    Aud.clip = mAudioClip[2];
                    break;
                case Reference.TIMINGOOD:
                    //暂停与继续背景想一块的切换
                    MyDelegate.AudioSourcePlay(false);
                    Aud.clip = mAudioClip[3];
                    break;
                case Reference.BOX:
                    Aud.Stop();
                    Aud.clip = mAudioClip[4];
                    break;
                case Reference.CLICKBTN:
                    Aud.clip = mAudioClip[5];
                    break;
                case Reference.RESUR:
                    Aud.clip = mAudioClip[6];
                    break;
                case Reference.POPUPWINDOW:
                    Aud.clip = mAudioClip[8];
                    break;
                case Reference.BUYWIN:
                    Aud.clip = mAudioClip[7];
                    break;
                case Reference.NEWRECORD:
                    Aud.clip = mAudioClip[9];
                    break;
                case Reference.GOLD:
                    Aud.clip = mAudioClip[10];
                    break;
                case Reference.BoomBox:
                    Aud.clip = mAudioClip[11];
                    break;
                case Reference.AudGamePause:
                    Aud.clip = mAudioClip[12];
                    break;
            }
            //暂执行播放
            Aud.Play();
        }
        // With the toggle at 1 (off), any effect still playing is cut. A stored 0 matches neither
        // branch and leaves the source untouched.
        if (PlayerPrefs.GetInt(Reference.AudioCon) == 1)
        {
            Aud.Stop();
        }
    }
}
