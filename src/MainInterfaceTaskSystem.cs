/*
 * On start, counts the just-finished game for whichever mode the stored SCENE names and pays
 * daily-task bonuses for that mode. It then pays a gold bonus tiered by ScriptStaticClass.SCORE.
 * Every reward goes straight into the stored GOLD total.
 */
using UnityEngine;

/// <summary>
/// 主页面任务系统
/// </summary>
public class MainInterfaceTaskSystem : Reference
{
    private void Start()
    {
        Init();

        MaxAddGold(ScriptStaticClass.SCORE);  
    }

    void Init()
    {
      
        if (PlayerPrefs.GetString(SCENE) == CLASSSCENEMAIN)
        {
            // The counters rise on every start, even when the time check below blocks the bonuses.
            PlayerPrefs.SetInt(TenGamesofTheDay, PlayerPrefs.GetInt(TenGamesofTheDay) + 1);
        }
        else if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN)
        {
            PlayerPrefs.SetInt(ThirteeninningPerDay, PlayerPrefs.GetInt(ThirteeninningPerDay) + 1);
        }        
        
        // Bonuses are paid only when more than 10 seconds have passed since
        // ScriptStaticClass.GameTime.
        if (Time.time - ScriptStaticClass.GameTime > 10)
        {
            Debug.Log("任务已生效");
            // Exact-equality checks pay each milestone once, on the run where the counter reaches
            // it. Classic pays 10 at game 5 and 20 at game 10. Timing pays 10 at game 6 and 30 at
            // game 13.
            if (PlayerPrefs.GetString(SCENE) == CLASSSCENEMAIN && PlayerPrefs.GetInt(TenGamesofTheDay) == 5)//完成每日十局
            {
                PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 10);
            }
            if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN && PlayerPrefs.GetInt(ThirteeninningPerDay) == 6)//十三旬
            {
                PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 10);   
            }

            if (PlayerPrefs.GetString(SCENE) == CLASSSCENEMAIN && PlayerPrefs.GetInt(TenGamesofTheDay) == 10)//完成每日十局
            {
                PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 20);
            }
            if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN && PlayerPrefs.GetInt(ThirteeninningPerDay) == 13)//十三旬
            {
                PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 30);
            }

        }

    }

    public void MaxAddGold(int _Score)
    {
        // The tiers are half-open ranges. For example, a score of 650 adds 300, and anything below
        // 200 adds nothing.
        if (_Score >= 200 && _Score < 500)
        {
            PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 50);

        }
        else if (_Score >= 500 && _Score < 700)
        {
            PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 300);

        }
        else if (_Score >= 700 && _Score < 1000)
        {
            PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 400);

        }
        else if (_Score >= 1000 && _Score < 2000)
        {
            PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 500);

        }
        else if (_Score >= 2000)
        {
            PlayerPrefs.SetInt(GOLD, PlayerPrefs.GetInt(GOLD) + 800);

        }

    }




}
