/*
 * Revives the snake outside stage mode. Start wraps the snake in an Invincible helper and
 * registers Resurgence as the shared death delegate. When that delegate is invoked, a coroutine
 * grants TimeCnt of invulnerability, turns audio back on, resumes the timer in the timing scene,
 * unloads the game-over scene and regrows InCnt body parts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathContorller : Reference
{
    private Invincible invincible;

    public SnakeMovement Sm;
    public float TimeCnt = 4f;
    public int InCnt = 20;

    private void Start()
    {
        invincible = new Invincible(Sm);
        MyDelegate.EquipDeathDelegate = Resurgence;
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Resurgence()
    {
        if (ScriptStaticClass.SnakeGameType == GameType.Stage)
        {
            return;
        }
        StartCoroutine(AddTheBody());
    }

    /// <summary>
    /// 复活
    /// </summary>
    /// <returns></returns>
    private IEnumerator AddTheBody()
    {
        MyDelegate.AudioStart(RESUR);
        int index = 0;
        invincible.EquipDeath(TimeCnt);
        MyDelegate.AudioSourcePlay(true);
        if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN)
        {
            MyDelegate.TimingAction(true);
        }
        SceneManager.UnloadSceneAsync(SCENEGAMEOVER);
        ScriptStaticClass.SnakeGameType = GameType.Play;
        // One part is added every 0.1 s, so the default 20 parts take about two seconds to grow
        // back.
        while (index < InCnt)
        {
            Sm.AddBodyPart();
            index++;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
