/*
 * Owns the music toggle button and the AudioCon preference, where 1 means off and 2 means on.
 * Awake publishes the AudioSource through the static Audio property for other scripts, such as
 * Example. Start runs AudioBtnStop to match the icon and music to the stored value, and each click
 * flips the value between 1 and 2, swapping the icon and stopping or playing. Regaining focus
 * restarts music that should be playing but is not.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class AudioController : Reference
{
    public Button AudioBtn;
    public Sprite[] _Sprite;

    /// <summary>
    /// 因为要频繁的重登背景音乐，可以把属性先声明，之后降低访问背景音乐的次数
    /// </summary>
    public static AudioSource Audio { get; set; }

    private void Awake()
    {
        Audio = GetComponent<AudioSource>();
    }

    void Start()
    {
        // It is started by name so that OnDestroy can stop it with the matching string overload.
        StartCoroutine("AudioBtnStop");

        AudioBtn.onClick.AddListener(() =>
        {
            SoundState(AudioBtn);
        });
    }

    //协程来判断背景音乐现在的状态
    IEnumerator AudioBtnStop()
    {
        switch (PlayerPrefs.GetInt(AudioCon))
        {
            // 0 is the unset preference on first launch. It is stored as 2, so music defaults to
            // on.
            case 0:
                //当第一次进入游戏的时候，电池栏上的音响宜播放状态
                PlayerPrefs.SetInt(AudioCon, 2);
                AudioBtn.image.sprite = _Sprite[1];
                //当第一次进入游戏的时候，它也是播放状态！
                yield return new WaitForSeconds(1.2f);
                GetComponent<AudioSource>().Play();
                break;
            case 1:
                AudioBtn.image.sprite = _Sprite[0];
                GetComponent<AudioSource>().Stop();
                break;
            case 2:
                AudioBtn.image.sprite = _Sprite[1];
                yield return new WaitForSeconds(1.2f);
                GetComponent<AudioSource>().Play();
                break;
        }
    }

    //判断是否点击音效按钮!
    private void SoundState(Button _Btn)
    {
        //执行一个动画
        DOTween.Sequence().Append(_Btn.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.05f)).
            Append(_Btn.transform.DOScale(Vector3.one, 0.05f));

        // _Sprite[0] is shown for off and _Sprite[1] for on. The press animation scales the button
        // to 0.9 and back over 0.1 seconds in total.
        if (PlayerPrefs.GetInt(AudioCon) == 1)
        {
            //更换音效按钮
            PlayerPrefs.SetInt(AudioCon, 2);
            AudioBtn.image.sprite = _Sprite[1];
            //播放背景音频！

            GetComponent<AudioSource>().Play();
        }
        else if (PlayerPrefs.GetInt(AudioCon) == 2)
        {
            //更换音效按钮
            PlayerPrefs.SetInt(AudioCon, 1);
            AudioBtn.image.sprite = _Sprite[0];
            //关闭背景音频！
            GetComponent<AudioSource>().Stop();
        }
    }

    //判断游戏进入前后台，音频是否继续播放！
    private void OnApplicationFocus(bool focus)
    {
        // Fires when focus comes back. It restarts music if the toggle is on and nothing is playing.
        if (focus == true && PlayerPrefs.GetInt(AudioCon) == 2 && !Audio.isPlaying)
        {
            Audio.Play();
        }
    }

    //在该物体销毁/死亡的时候，将携程关闭
    private void OnDestroy()
    {
        StopCoroutine("AudioBtnStop");
    }
}
