/*
 * Shows a medal award popup over the snake game. After a one-second hidden delay it pauses a
 * running game, bounces the medal in and keeps the card back shaking until it is clicked. Clicking
 * the back flips the card to show the front sprite, name, condition and gold reward, and adds that
 * gold to the stored total. Only then does the background button accept clicks. Clicking it
 * shrinks and fades the popup, destroys it and, in the timing or class scene while the game is
 * still paused, resumes play with an invincibility from Invincible.EquipDeath(10).
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class MedalRotate : Reference {
    [HideInInspector]
    public Sprite FrontSprite;
    [HideInInspector]
    /// <summary>
    /// 成就名
    /// </summary>
    public string Name = "";
    [HideInInspector]
    public int MedalGold;
    /// <summary>
    /// Seconds for each half of the flip: the back's turn to edge-on, the frame-counted wait, and
    /// the front's turn back to flat.
    /// </summary>
    public float mTime = 1f;
    /// <summary>
    /// 目标条件
    /// </summary>
    [HideInInspector]
    public string BabyText;
    public GameObject MedalScale;
    public Image BgImage;
    public AudioClip[] Aud;
    Invincible invincible;

    public GameObject mFront;
    public GameObject mBack;
    public GameObject mRadColor;
    public Image mFrontImage;
    public Text Handtext;
    public Text Descrbetext;
    public Text MedalCondition;
    public Text MedalName;
    public Text Bottom;
    public Button MedalBg;
    /// <summary>
    /// Set for the whole of ToFront so that StartFront ignores repeated clicks during a flip.
    /// </summary>
    bool IsActive;
    IEnumerator IEInit;
    void Start() {
        IEInit = Init();
        StartCoroutine(IEInit);
    }
    IEnumerator Init() {
        // Keeps the popup invisible for the first second, while the game may still be running.
        MedalScale.SetActive(false);
        yield return new WaitForSeconds(1);
        MedalScale.SetActive(true);
        // Only a game in Play state is paused, so the close handler's Pause check decides whether
        // play resumes.
        if (ScriptStaticClass.SnakeGameType == GameType.Play) {
            ScriptStaticClass.SnakeGameType = GameType.Pause;
            ScriptStaticClass.NoBackStageAccess = true;
        }
        if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN) {
            MyDelegate.TimingAction(false);
        }
        // Zero scale and a clear background are the starting state that StartBack animates from.
        MedalScale.transform.localScale = Vector3.zero;
        BgImage.color = Color.clear;
        StartCoroutine(StartBack());
        mBack.GetComponent<Button>().onClick.AddListener(StartFront);
        mBack.transform.eulerAngles = Vector3.zero;
        // The front starts turned 90 degrees on Y, edge-on and unseen, until ToFront rotates it
        // back to zero.
        mFront.transform.eulerAngles = new Vector3(0, 90, 0);
        // The background button stays off so the popup cannot be closed before the medal is
        // revealed.
        MedalBg.enabled = false;
        MedalBg.GetComponent<Image>().raycastTarget = false;
        Handtext.text = "真厉害";
        Descrbetext.text = "恭喜你获得一个勋章,快翻开看看吧";
        Bottom.text = "";
        MedalBg.onClick.AddListener(() => {
            DOTween.Sequence().Append(MedalScale.transform.DOScale(Vector3.zero, 0.5f))
            .Append(BgImage.DOFade(0, 0.5f))
            .AppendCallback(() => {
                Destroy(gameObject);
                // Play resumes only in the timing or class scene, and TimingAction(true) only in
                // the timing scene, which mirrors the false call made earlier in Init.
                if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN || PlayerPrefs.GetString(SCENE) == CLASSSCENEMAIN) {
                    if (ScriptStaticClass.SnakeGameType == GameType.Pause) {
                        if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN) {
                            MyDelegate.TimingAction(true);
                        }
                        ScriptStaticClass.SnakeGameType = GameType.Play;
                        ScriptStaticClass.NoBackStageAccess = false;
                        invincible = new Invincible(GameObject.FindWithTag(SNAKEMANAGER).GetComponent<SnakeMovement>());
                        invincible.EquipDeath(10);
                    }
                }
            });
        });
    }
    IEnumerator StartBack() {
        yield return new WaitForSeconds(1);
        float fTime = 0.5f;
        float fTime2 = 0.3f;
        // Sound plays only when the AudioCon preference equals 2: Aud[1] for the appearance and
        // Aud[0] for the flip.
        if (PlayerPrefs.GetInt(AudioCon) == 2)
        {
            GetComponent<AudioSource>().clip = Aud[1];
            GetComponent<AudioSource>().Play();
        }
        // Overshoots to 1.3 over 0.5 s and settles at 1 over 0.3 s, so the wait below is 0.8 s.
        DOTween.Sequence().Append(MedalScale.transform.DOScale(new Vector3(1.3f, 1.3f), fTime))
        .Append(MedalScale.transform.DOScale(new Vector3(1, 1), fTime2));
        yield return new WaitForSeconds(fTime + fTime2);
        mRadColor.GetComponent<Image>().DOFade(0f, 1f).SetLoops(-1, LoopType.Yoyo);

        BgImage.color = Color.white;
        MedalBg.GetComponent<Image>().color = Color.clear;
        // Shakes the back endlessly until ToFront pauses it with DOPause.
        mBack.transform.DOShakeRotation(1f, new Vector3(10, 10, 10), 10, 180, false).SetLoops(-1, LoopType.Incremental);
    }
    void StartFront() {
        if (IsActive) {
            return;
        }
        StartCoroutine(ToFront());
    }
    IEnumerator ToFront() {
        IsActive = true;
        float fTime = 0.5f;
        float fTime2 = 0.3f;
        // Stops the shake and zeroes the rotation so that the flip starts from a flat back.
        mBack.transform.DOPause();
        mBack.transform.eulerAngles = Vector3.zero;
        DOTween.Sequence().Append(mBack.transform.DOScale(new Vector3(0.7f, 0.7f), fTime))
         .Append(mBack.transform.DOScale(new Vector3(1, 1), fTime2));
        yield return new WaitForSeconds(fTime + fTime2);
        mBack.transform.DORotate(new Vector3(0, 90, 0), mTime);
        if (PlayerPrefs.GetInt(AudioCon) == 2){
            GetComponent<AudioSource>().clip = Aud[0];
            GetComponent<AudioSource>().Play();
        }
        // Counts mTime down by frame deltas. With mTime 1 at 60 fps this is about 60 frames, which
        // matches the back's rotation before it is hidden.
        for (float i = mTime; i >= 0; i -= Time.deltaTime)
        {
            yield return 0;
        }
        mBack.gameObject.SetActive(false);
        mFront.transform.DORotate(Vector3.zero, mTime);
        IsActive = false;
        MedalBg.enabled = true;
        MedalBg.GetComponent<Image>().raycastTarget = true;
        Handtext.text = "哇塞";
        mFrontImage.sprite = FrontSprite;
        Descrbetext.text = "你获得了\"" + Name + "\"和" + string.Format("{0}金币!!!",MedalGold);
        // Adds MedalGold to the stored GOLD total each time a flip completes.
        PlayerPrefs.SetInt(GOLD,MedalGold+PlayerPrefs.GetInt(GOLD));
        MedalName.text = Name;
        MedalCondition.text = BabyText;
        yield return new WaitForSeconds(0.3f);
        Bottom.text = "点击任意位置关闭";
        Bottom.DOFade(0, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }
}
