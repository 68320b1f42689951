/*
 * Runs the tutorial overlay. After a 0.5 second delay it slides a panel in, moves a hand back and
 * forth, then slides in a text hint before it closes. While it runs, the game type is Guide and
 * NoBackStageAccess is true. Each exit path sets Play and false and destroys the parent object.
 * OneBtn skips to the text stage and TwoBtn closes the guide, and each stops the coroutine of the
 * stage before it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandNoviceGuide : MonoBehaviour
{
    public GameObject BGMoveHint;
    public GameObject HandDoTween;
    public GameObject SnakeTextHint;
    IEnumerator IENoviceGuid;
    IEnumerator IEOneNoviceGuid;
    IEnumerator IEDelayToInvokeDo; 
    RectTransform HandRect;
    RectTransform SnakeRect;
    RectTransform BGMoveRct;
    public Button OneBtn;
    public Button TwoBtn;
    // Start is called before the first frame update
    void Start()
    {
        HandRect = HandDoTween.GetComponent<RectTransform>();
        SnakeRect = SnakeTextHint.GetComponent<RectTransform>();
        BGMoveRct = BGMoveHint.GetComponent<RectTransform>();
        // The panel starts off screen below, so the first coroutine can slide it up to 0.
        BGMoveRct.anchoredPosition3D = new Vector3(0, -1000, 0);
        IEDelayToInvokeDo = DelayToInvokeDo(() =>
        {
            Init();
        },0.5f);
        StartCoroutine(IEDelayToInvokeDo);
    }
    void Init()
    {
        IENoviceGuid = GameNoviceGuidemtor();
        IEOneNoviceGuid = GameOneNoviceMtor();
        StartCoroutine(IENoviceGuid);
        OneBtn.onClick.AddListener(OnUserOneClickDestroy);
        TwoBtn.onClick.AddListener(OnUserTwoDestroy);
        ScriptStaticClass.SnakeGameType = GameType.Guide;
        ScriptStaticClass.NoBackStageAccess = true;
        OneBtn.gameObject.SetActive(true);
        TwoBtn.gameObject.SetActive(false);
    }
    void OnUserOneClickDestroy()
    {
        // Stopping the main coroutine keeps it from later moving the hint and destroying the guide
        // on its own timer.
        StopCoroutine(IENoviceGuid);
        OneBtn.gameObject.SetActive(false);
        TwoBtn.gameObject.SetActive(true);
        StartCoroutine(IEOneNoviceGuid);
    }
    void OnUserTwoDestroy()
    {
        StopCoroutine(IEOneNoviceGuid);
        // The panel slides up off screen over 0.5 seconds, and only then does the callback reset
        // the state and destroy the guide.
        DOTween.Sequence().Append(BGMoveRct.DOAnchorPos3DY(1000, 0.5f)).AppendCallback(() =>
        {
            ScriptStaticClass.SnakeGameType = GameType.Play;
            ScriptStaticClass.NoBackStageAccess = false;
            Destroy(transform.parent.gameObject);
        });
    }
    IEnumerator GameNoviceGuidemtor()
    {
        BGMoveRct.DOAnchorPos3DY(0, 0.5f);
        yield return new WaitForSeconds(0.5f);
        HandRect.DOAnchorPos3DX(-200, 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.5f);
        // With -1 loops and Yoyo, the hand moves between -200 and 220 until the object is
        // destroyed.
        HandRect.DOAnchorPos3DX(220, 1f).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
        yield return new WaitForSeconds(5f);
        SnakeRect.DOAnchorPos3DX(-544, 0.5f);
        OneBtn.gameObject.SetActive(false);
        TwoBtn.gameObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        BGMoveRct.DOAnchorPos3DY(1000, 0.5f);
        yield return new WaitForSeconds(0.5f);
        UserDestroy();
    }
    IEnumerator GameOneNoviceMtor()
    {
        SnakeRect.DOAnchorPos3DX(-544, 0.5f);
        yield return new WaitForSeconds(5f);
        DOTween.Sequence().Append(BGMoveRct.DOAnchorPos3DY(1000, 0.5f)).AppendCallback(() =>
        {
            ScriptStaticClass.SnakeGameType = GameType.Play;
            ScriptStaticClass.NoBackStageAccess = false;
            Destroy(transform.parent.gameObject);
        });
    }
    void UserDestroy()
    {
        StopCoroutine(IENoviceGuid);
        ScriptStaticClass.SnakeGameType = GameType.Play;
        ScriptStaticClass.NoBackStageAccess = false;
        Destroy(transform.parent.gameObject);
    }
    IEnumerator DelayToInvokeDo(System.Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
    private void OnDestroy()
    {
        // Stops the startup delay, so Init cannot run after the guide has been destroyed.
        StopCoroutine(IEDelayToInvokeDo);
    }
}
