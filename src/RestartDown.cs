/*
 * Shows a five-second countdown before play resumes. It sets Pause and plays a sound on each tick.
 * It then sets Play, resumes audio, hides its first child, and destroys itself half a second
 * later. In the timing scene it also stops and restarts the match timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RestartDown : Reference
{
    public Text _Count;
    private int Index = 5;
    private void Start()
    {
        ScriptStaticClass.SnakeGameType = GameType.Pause;
        StartCoroutine(Restart());

        if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN)
        {
            MyDelegate.TimingAction(false);
        }
    }
    IEnumerator Restart()
    {
        while (Index > 0)
        {
            _Count.text = Index + "";
            Index--;
            MyDelegate.AudioStart(AudGamePause);
            yield return new WaitForSeconds(1);
        }
        transform.GetChild(0).gameObject.SetActive(false);
        ScriptStaticClass.SnakeGameType = GameType.Play;
        MyDelegate.AudioPause(false);

        if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN)
        {
            MyDelegate.TimingAction(true);
        }

        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
