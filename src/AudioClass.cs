/*
 * Drives the background-music AudioSource from the AudioCon preference. Start plays or stops the
 * music and subscribes two handlers to the static MyDelegate: AudioSourcePlay for play and stop,
 * and AudioPause for pause and resume. Both handlers stop the music when the toggle is 1 and act
 * on their flag only when it is 2. OnDestroy removes the same two handlers.
 */
using UnityEngine;

public class AudioClass : Reference
{
    //激活该对象的方法
    private void Start()
    {
        //判断渠道编号为开启状态
        switch (PlayerPrefs.GetInt(AudioCon))
        {
            case 1:
                GetComponent<AudioSource>().Stop();
                break;
            case 2:
                GetComponent<AudioSource>().Play();
                break;
        }

        //委托添加暂动能
        MyDelegate.AudioSourcePlay += AudioClassPlay;

        // AdvertisingBrick pauses through AudioPause(true) before a brick ad, and Example resumes
        // through AudioPause(false) after granting the brick reward.
        MyDelegate.AudioPause += AudioClassPause;

    }
    /// <summary>
    /// 用来判断音响是否处于暂停状态（还记得第二代按钮切换播放和暂停，这里就是用来判断该开启播放与暂停动作）
    /// </summary>
    public void AudioClassPlay(bool IsPlay)
    {
        //判断全局渠道编号，只要渠道编号是播放的逻辑，就通过
        switch (PlayerPrefs.GetInt(AudioCon))
        {
            //如果是关闭背景音乐的状态
            case 1:
                GetComponent<AudioSource>().Stop();
                break;
            //如果开启背景音乐并且是播放状态
            case 2:
                //播放状态
                if (IsPlay)
                {
                    //去纸背景音乐组件继续播放
                    GetComponent<AudioSource>().Play();
                }
                else
                {
                    //停止播放
                    GetComponent<AudioSource>().Stop();
                }
                break;

        }
    }
    public void AudioClassPause(bool IsPause)
    {
        switch (PlayerPrefs.GetInt(AudioCon))
        {
            //关闭背景音乐
            case 1:
                GetComponent<AudioSource>().Stop();
                break;
            //开启背景音乐
            case 2:
                //暂停状态
                if (IsPause)
                {
                    //暂停背景音乐
                    GetComponent<AudioSource>().Pause();
                }
                else
                {
                    //继续播放背景音乐
                    GetComponent<AudioSource>().Play();
                }
                break;
        }
    }

    //在组件的最后销毁（比如销毁物体）委托在组件销毁的同时撤销该方法
    private void OnDestroy()
    {
        // The delegates are static, so without this removal they would keep calling into the
        // destroyed component.
        MyDelegate.AudioSourcePlay -= AudioClassPlay;

        MyDelegate.AudioPause -= AudioClassPause;
    }
}
