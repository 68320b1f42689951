/*
 * Runs the reveal panel that is spawned when a skin unlocks: a spinning light, twinkling stars,
 * and a close button that records medal progress.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

#region 夢
public class Skineffect : Reference
{
    public Button _Button;//按钮
    public RectTransform _Image;//图片
    Animation Anim;//动画
    public Transform _Lig;//光线
    public float Speed = 10;
    private bool IsPlay;
    public GameObject[] SkinStar;//星星
    public AnimatorOverrideController[] controller;
    // Use this for initialization
    void Start()
    {
        Anim = GetComponent<Animation>();
        _Button.onClick.AddListener(() =>
        {
            Anim.Play("SkinFode");
            int mCount = 0;//计数器
            for (int i = 0; i < MallSkins.Instance.SkinMallCell.Length; i++)
            {
                // Counts the cells whose SkinType value is above zero and reports that total as
                // OpenManMedal progress.
                if ((int)MallSkins.Instance.SkinMallCell[i].mSkinType > 0)
                {
                    mCount++;
                }
            }
            HomeMedalPopUpLogic.RecordProgress(MedalType.OpenManMedal, mCount);
            // The parent panel is destroyed 0.3 seconds after the SkinFode animation starts.
            Destroy(this.transform.parent.gameObject, 0.3f);
        });
        IsPlay = false;
        for (int i = 0; i < SkinStar.Length; i++)
        {
            SkinStar[i].SetActive(false);
        }
    }
    void Update()
    {
        if (IsPlay)
        {
            // Rotates the light about its z axis at Speed degrees per second, once
            // SkinLightRotatetion has set IsPlay.
            _Lig.Rotate(Vector3.forward * Time.deltaTime * Speed);
        }
    }
    public void SkinLightRotatetion()
    {
        IsPlay = true;
    }
    public void SkinStarHig()
    {
        for (int i = 0; i < SkinStar.Length; i++)
        {
            SkinStar[i].SetActive(true);
            // Each star fades to transparent and back forever, with its own random period of 1 to
            // 5 seconds.
            SkinStar[i].GetComponent<Image>().DOFade(0, UnityEngine.Random.Range(1f, 5f)).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
#endregion
