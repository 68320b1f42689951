/*
 * Drives the reward popup for a background: BackLightRotatetion makes the light spin, BackStarHig
 * shows stars that pulse, and the button closes the popup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Backeffect : MonoBehaviour
{
    public Button _Button;
    public Image mImage;
    private Animation Anim;
    public float Speed = 10;
    public Transform _Lig;
    private bool IsPlay;

    public GameObject[] BackStar;
    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animation>();
        _Button.onClick.AddListener(() =>
        {
            Anim.Play("BackFode");
            // The 0.3 second delay lets the BackFode animation play before the parent object is
            // destroyed.
            Destroy(transform.parent.gameObject, 0.3f);
        });
        IsPlay = false;
        for (int i = 0; i < BackStar.Length; i++)
        {
            BackStar[i].SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (IsPlay)
        {
            _Lig.Rotate(Vector3.forward * Time.deltaTime * Speed);
        }

    }

    public void BackLightRotatetion() {
        IsPlay = true;
    }

    public void BackStarHig() {
        Debug.Log("打印了");
        for (int i = 0; i < BackStar.Length; i++)
        {
            BackStar[i].SetActive(true);
            // Each star gets its own random duration between 1 and 5 seconds and loops forever, so
            // the stars fade out of step.
            BackStar[i].GetComponent<Image>().DOFade(0, Random.Range(1f, 5f)).SetLoops(-1,LoopType.Yoyo);
        }
    }
}
