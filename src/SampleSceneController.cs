/*
 * Drives the main menu scene. On first launch it shows a name-entry panel and fetches a profile
 * from the user endpoint; after that, every menu button opens its sub-panel or starts a game mode
 * through LoadMain. Player name, access token and gold are kept in PlayerPrefs, which the
 * coroutines, the button callbacks and the per-frame name label all read and write. Start calls
 * OnLoad to register the listeners. Update refreshes the name label and makes Escape close the
 * first open panel, or otherwise need a second press to quit. OnDestroy stops the name coroutines
 * by the string names they were started with.
 */
using CI.HttpClient;
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Gets SliderController and LoadMain from SceneLoadAsyn. Names such as GOLD, CLICKBTN, Gold and
/// ClickOnTheButtonScale are not declared in this class.
/// </summary>
public class SampleSceneController : SceneLoadAsyn
{
    [Header("GameObgect")]
    public GameObject startName;
    public GameObject start;
    public GameObject changeName;
    public GameObject FirstNameBackground;
    public GameObject changeNameBackground;
    public GameObject propUI;
    public GameObject skinUI;
    public GameObject rankingUI;
    public GameObject moneyUI;
    public GameObject shareUI;
    public GameObject MedalUI;
    public Transform SharePlank;
    [Header("Button")]
    public Button ClassicModlBtn;
    public Button TimingModlBtn;
    public Button share;
    public Button skin;
    public Button prop;
    public Button ranking;
    public Button money;
    public Button firstOk;
    public Button changeOk;
    public Button NameBack;
    public Button Medal;

    [Header("InputField")]
    public InputField fristNameOK;
    public InputField changeNameOk;
    [Header("Text")]
    public Text playerName;

    /// <summary>
    /// IsTiming and CountDown form the double-press exit window. CountDown holds the Time.time of
    /// the first Escape press, and 0 means no press is pending.
    /// </summary>
    bool IsTiming = false;
    float CountDown = 0;
    private void Awake()
    {
        // A stored non-empty name means the player is already named, so both name panels are
        // hidden and the first-launch Init coroutine never starts.
        if (PlayerPrefs.GetString("Name") != "")
        {
            startName.SetActive(false);
            changeName.SetActive(false);
            return;
        }


        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        startName.SetActive(true);
        changeName.SetActive(false);
        // Slides the first-name background into view at local y 50 over 0.5 s; FristName later
        // slides it out to 1200.
        FirstNameBackground.transform.DOLocalMoveY(50, 0.5f);
        //请求玩家信息
        using UnityWebRequest web = new UnityWebRequest("https://api.example/v1/user");
        // This GET only acts as a reachability check: its body is never read, and the POST below
        // is sent only when it reports no HTTP or network error.
        yield return web.SendWebRequest();
        if (!web.isHttpError && !web.isNetworkError)
        {
            //请求
            HttpClient client = new HttpClient();
            //提交数据
            Dictionary<string, string> parames = new Dictionary<string, string>();
            parames.Add("NickName", "JT");
            IHttpContent content = new FormUrlEncodedContent(parames);
            //提交数据
            client.Post(new Uri("https://api.example/v1/user"), content, HttpCompletionOption.AllResponseContent, delegate (HttpResponseMessage response)
            {
                // The callback expects JSON with res.NickName and res.AccessToken, and copies them
                // into the input field, the label and PlayerPrefs.
                JsonData json = JsonMapper.ToObject(response.ReadAsString());
                // 设置playerpre 
                fristNameOK.text = (json["res"]["NickName"]).ToString();
                playerName.text = fristNameOK.text;
                PlayerPrefs.SetString("Name", playerName.text);
                PlayerPrefs.SetString("Token", (json["res"]["AccessToken"]).ToString());// 重置 token
            });
        }

        // This runs right after the POST is issued, without waiting for its callback. Gold is
        // seeded with the default Gold whenever no gold and no name are stored at that moment,
        // including when the requests failed.
        if (PlayerPrefs.GetInt(GOLD) == 0 && PlayerPrefs.GetString("Name") == "")
        {
            PlayerPrefs.SetInt(GOLD, Gold);
        }
    }

    void Start()
    {
        OnLoad();
    }
    void Update()
    {
        //随时更新玩家  名字
        playerName.text = Reference.NameLength(PlayerPrefs.GetString("Name"), 9);

        // While the change-name panel is open, Escape is ignored, so that panel can only be left
        // through its own buttons.
        if (changeName.activeSelf)
        {
            //输入名字界面 不需要判断返回按键
            return;
        }

        // Each Escape press closes only the first open panel, in this order: prop, skin, ranking,
        // money, share, medal. Only when none is open does it go to the exit check.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MyDelegate.AudioStart(CLICKBTN);
            //swtich is FALSE
            if (propUI.activeSelf)
            {
                propUI.SetActive(false);
            }
            else if (skinUI.activeSelf)
            {
                skinUI.SetActive(false);
            }
            else if (rankingUI.activeSelf)
            {
                rankingUI.SetActive(false);
            }
            else if (moneyUI.activeSelf)
            {
                moneyUI.SetActive(false);
            }
            else if (shareUI.activeSelf)
            {
                // The share panel is not hidden at once. Its inner plank slides up to 1200 over
                // 0.5 s, and the callback at 0.6 s deactivates the panel after the slide has
                // ended.
                DOTween.Sequence().
                    Append(shareUI.transform.GetChild(0).GetChild(0).DOLocalMoveY(1200, 0.5f)).
                    InsertCallback(0.6f, delegate ()
                    {
                        shareUI.SetActive(false);
                    });
            }
            else if (MedalUI.activeSelf)
            {
                MedalUI.SetActive(false);
            }
            else
            {
                //退出游戏
                ExitDetection();
            }
        }

        // Closes the exit window two seconds after the first Escape. Example: a first press at
        // t=10 sets CountDown=10, and a press at t=11 quits; by t=12.1 the difference exceeds 2
        // and the window resets.
        if (IsTiming)
        {
            if (Time.time - CountDown > 2)
            {
                CountDown = 0;
                IsTiming = false;
            }
        }
    }

    /// <summary>
    /// 游戏开始按钮
    /// </summary>
    IEnumerator FristName()
    {
        // An empty entry only shows a prompt. A non-empty one first plays the press animation
        // (scale 0.9 for 0.05 s, then back to 1) and then slides the panel out.
        if (fristNameOK.text != "")
        {
            firstOk.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.05f);
            yield return new WaitForSeconds(0.05f);
            firstOk.transform.DOScale(new Vector3(1f, 1f, 1f), 0.05f);
            yield return new WaitForSeconds(0.05f);
            FirstNameBackground.transform.DOLocalMoveY(1200, 0.5f);
            // Waits 0.8 s, longer than the 0.5 s slide, so the panel is off screen before the
            // label changes.
            yield return new WaitForSeconds(0.8f);
            playerName.text = Reference.NameLength(fristNameOK.text, 9);
            //走合法途径
            //获取rest token
            using UnityWebRequest web = UnityWebRequest.Get("https://api.example/v1/user");
            yield return web.SendWebRequest();
            if (!web.isNetworkError && !web.isHttpError)
            {
                HttpClient client = new HttpClient();
                Dictionary<string, string> parames = new Dictionary<string, string>();
                IHttpContent content = new FormUrlEncodedContent(parames);
                //用老的token去获取 并重置 token
                client.Post(new Uri("https://api.example/v1/user"), content, HttpCompletionOption.AllResponseContent, delegate (HttpResponseMessage r)
                {
                    JsonData json = JsonMapper.ToObject(r.ReadAsString());
                    PlayerPrefs.SetString("Token", (json["res"]["AccessToken"]).ToString());// 重置 token
                    //更改玩家昵称
                    Dictionary<string, string> para = new Dictionary<string, string>();
                    // The nickname comes from PlayerPrefs at the moment this callback runs, not
                    // from the input field.
                    para.Add("NickName", PlayerPrefs.GetString("Name"));
                    //提交
                    IHttpContent nameContent = new FormUrlEncodedContent(para);
                    client.Headers.Add("AccessToken", PlayerPrefs.GetString("Token"));
                    client.Put(new Uri("https://api.example/v1/user"), nameContent, HttpCompletionOption.AllResponseContent, delegate (HttpResponseMessage response)
                    {
                        PlayerPrefs.SetString("Name", fristNameOK.text);
                    });
                });
            }

            // Stores the entered name locally without waiting for any request, so the menu moves
            // on even when the network calls fail or are still pending.
            PlayerPrefs.SetString("Name", fristNameOK.text);
            startName.SetActive(false);
            changeName.SetActive(false);
            // With zero duration, the background jumps straight to y -1200.
            FirstNameBackground.transform.DOMoveY(-1200, 0);
            Debug.Log("名字:" + PlayerPrefs.GetString("Name"));
        }
        else
        {
            Reference.Windows("请输入用户名", 0.6f);
        }
    }

    /// <summary>
    /// 修改名字OK
    /// </summary>
    IEnumerator ChangeNameButton()
    {
        // There are three outcomes. A non-empty name that differs from the stored one is saved and
        // sent to the server. A name equal to the stored one just closes the panel. Anything else
        // shows the prompt. If both the entry and the stored name are empty, the equality branch
        // matches and the panel closes.
        if (changeNameOk.text != "" && changeNameOk.text != PlayerPrefs.GetString("Name"))
        {
            changeOk.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.05f);
            yield return new WaitForSeconds(0.05f);
            changeOk.transform.DOScale(new Vector3(1f, 1f, 1f), 0.05f);
            yield return new WaitForSeconds(0.05f);
            changeNameBackground.transform.DOLocalMoveY(1200, 0.5f);
            yield return new WaitForSeconds(0.8f);
            playerName.text = Reference.NameLength(changeNameOk.text, 9);

            //走合法途径
            //获取rest token
            using UnityWebRequest web = UnityWebRequest.Get("https://api.example/v1/user");
            yield return web.SendWebRequest();
            if (!web.isNetworkError && !web.isHttpError)
            {
                HttpClient client = new HttpClient();
                Dictionary<string, string> parames = new Dictionary<string, string>();
                IHttpContent content = new FormUrlEncodedContent(parames);
                //用老的token去获取 并重置 token
                client.Post(new Uri("https://api.example/v1/user"), content, HttpCompletionOption.AllResponseContent, delegate (HttpResponseMessage r)
                {
                    JsonData json = JsonMapper.ToObject(r.ReadAsString());
                    //更改玩家昵称
                    Dictionary<string, string> para = new Dictionary<string, string>();
                    para.Add("NickName", PlayerPrefs.GetString("Name"));
                    //提交
                    IHttpContent nameContent = new FormUrlEncodedContent(para);
                    client.Headers.Add("AccessToken", PlayerPrefs.GetString("Token"));
                    client.Put(new Uri("https://api.example/v1/user"), nameContent, HttpCompletionOption.AllResponseContent, delegate (HttpResponseMessage response)
                    {
                        client.Get(new Uri("https://api.example/v1/user"), HttpCompletionOption.AllResponseContent, delegate (HttpResponseMessage responses)
                        {
                            JsonData JsonResult = JsonMapper.ToObject(responses.ReadAsString());
                            changeNameOk.text = (JsonResult["res"]["NickName"].ToString());
                            PlayerPrefs.SetString("Name", changeNameOk.text);
                        });
                    });
                });
            }

            // As in FristName, the name is stored locally at once; the GET callback may overwrite
            // it later with the server's value.
            PlayerPrefs.SetString("Name", changeNameOk.text);
            startName.SetActive(false);
            changeName.SetActive(false);
            changeNameBackground.transform.DOLocalMoveY(-1200, 0);
        }
        else if (changeNameOk.text == PlayerPrefs.GetString("Name"))
        {
            changeOk.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.05f);
            yield return new WaitForSeconds(0.05f);
            changeOk.transform.DOScale(new Vector3(1f, 1f, 1f), 0.05f);
            yield return new WaitForSeconds(0.05f);
            changeNameBackground.transform.DOLocalMoveY(1200, 0.5f);
            yield return new WaitForSeconds(0.8f);

            startName.SetActive(false);
            changeName.SetActive(false);
            changeNameBackground.transform.DOLocalMoveY(-1200, 0);
        }
        else
        {
            Reference.Windows("请输入你的名字", 0.6f);
        }
    }

    /// <summary>
    /// 参数加载
    /// </summary>
    public void OnLoad()
    {
        //进度条 设置为false
        SliderController.SetActive(false);

        // Resets shared static state every time the menu loads. The game type and the
        // invincibility flag are reset at the end of this method.
        ScriptStaticClass.SceneType = SceneTypes.Sample;
        ScriptStaticClass.mVideoType = VideoType.None;
        ScriptStaticClass.NumberOfResurrection = 0;
        // Both mode buttons go through LoadMain, which stores the chosen scene key and starts the
        // async scene load.
        ClassicModlBtn.onClick.AddListener(() =>
        {
            ClickOnTheButtonScale(ClassicModlBtn, () => { LoadMain(LoadSceneMain.ClassMain); });
        });
        TimingModlBtn.onClick.AddListener(() =>
        {
            ClickOnTheButtonScale(TimingModlBtn, () => { LoadMain(LoadSceneMain.TimeMain); });
        });

        //游戏的分享
        share.onClick.AddListener(() =>
        {
            // The share button gets two listeners, and Unity invokes both on every click in the
            // order they were added: this one runs ShareMove, and the next shows the panel and
            // sets SamShareGoldMove.
            ClickOnTheButtonScale(share, ShareMove);
        });
        //第二次点击分享按钮 角标会闪烁
        share.onClick.AddListener(() =>
        {
            ClickOnTheButtonScale(share, () =>
            {
                shareUI.SetActive(true);
                ScriptStaticClass.SamShareGoldMove = true;
                MyDelegate.AudioStart(CLICKBTN);
            });
        });

        skin.onClick.AddListener(() =>
        {
            ClickOnTheButtonScale(skin, () =>
            {
                skinUI.SetActive(true);
                // Opening the skin panel always resets it to the skin tab through BtnBackGround,
                // with an empty extra action.
                skinUI.GetComponent<SkinButton>().BtnBackGround(SkinBackType.Skin, () => { });
                MyDelegate.AudioStart(CLICKBTN);
            });
        });

        prop.onClick.AddListener(() =>
        {
            ClickOnTheButtonScale(prop, () =>
            {
                propUI.SetActive(true);
                MyDelegate.AudioStart(CLICKBTN);
            });
        });

        ranking.onClick.AddListener(() =>
        {
            ClickOnTheButtonScale(ranking, () =>
            {
                rankingUI.SetActive(true);
                // UpdateRan shows the cached ranking and starts a network refresh every time the
                // panel opens.
                rankingUI.GetComponent<SankingButton>().UpdateRan();
                MyDelegate.AudioStart(CLICKBTN);
            });
        });

        money.onClick.AddListener(() =>
        {
            // Unlike the other panel buttons, the click sound plays before the scale animation,
            // and MyDelegate.AdvertDelegateLoad is called as the money panel opens.
            MyDelegate.AudioStart(CLICKBTN);
            ClickOnTheButtonScale(money, () =>
            {
                moneyUI.SetActive(true);
                MyDelegate.AdvertDelegateLoad();
            });
        });

        // The name coroutines are started by string so that OnDestroy can stop them by the same
        // name.
        firstOk.onClick.AddListener(() =>
        {
            //玩家第一次进入输入名字
            StartCoroutine("FristName");
            MyDelegate.AudioStart(CLICKBTN);
        });

        //修改名字
        changeOk.onClick.AddListener(() =>
        {
            StartCoroutine("ChangeNameButton");
            MyDelegate.AudioStart(CLICKBTN);
        });

        //修改名字的时候 取消
        NameBack.onClick.AddListener(() =>
        {
            MyDelegate.AudioStart(CLICKBTN);
            // Opens the change-name panel, prefilled with the stored name. The background is reset
            // to -1200 first, so each opening slides in from the same spot to y 50.
            ClickOnTheButtonScale(NameBack, () =>
            {
                startName.SetActive(false);
                changeName.SetActive(true);
                changeNameOk.text = PlayerPrefs.GetString("Name");
                changeNameBackground.transform.DOLocalMoveY(-1200, 0);
                changeNameBackground.transform.DOLocalMoveY(50, 0.5f);
            });
        });

        //勋章奖牌
        Medal.onClick.AddListener(() =>
        {
            MyDelegate.AudioStart(CLICKBTN);
            ClickOnTheButtonScale(Medal, () =>
            {
                MedalUI.SetActive(true);
                // The medal panel reloads its data through MedalController.UpdateLoadXml each time
                // it is shown.
                MedalUI.GetComponent<MedalController>().UpdateLoadXml();
            });
        });

        //游戏释放速度赋值
        ScriptStaticClass.SnakeGameType = GameType.Pause;
        //无敌默认值
        ScriptStaticClass.IsInvincible = false;
    }
    //分享
    void ShareMove()
    {
        MyDelegate.AudioStart(CLICKBTN);

        // Snaps the plank to -1200 before sliding it to 0 over 0.5 s, so it always enters from
        // below; the Escape handler slides it out to 1200.
        shareUI.SetActive(true);
        SharePlank.DOLocalMoveY(-1200, 0);
        SharePlank.DOLocalMoveY(0, 0.5f);
    }

    //退出游戏
    void ExitDetection()
    {
        // A CountDown of 0 means no press is pending. The first Escape records the time and shows
        // the quit hint; a second press before Update clears CountDown quits the application.
        if (CountDown == 0)
        {
            CountDown = Time.time;
            IsTiming = true;
            Debug.Log("显示提示信息");

            //开启托管给 Reference
            Reference.HintQuit(1);
        }
        else
        {
            Debug.Log("退出游戏");
            //app退出的方法
            Application.Quit();
        }
    }

    void OnDestroy()
    {
        // String-based StopCoroutine only stops coroutines started with the same string, and that
        // is how OnLoad starts these two.
        StopCoroutine("FristName");
        StopCoroutine("ChangeNameButton");
    }
}
