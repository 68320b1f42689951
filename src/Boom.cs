/*
 * Plays a timed explosion. For its first MoveTime seconds the trigger collider calls BoomSnakeAuto
 * on any box, simple box, prop or advertising brick it touches. After that the collider turns off
 * and the particles and sound play, and the object is destroyed at 1.5 seconds.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 爆破时触发
/// </summary>
public class Boom : Reference
{
    [SerializeField] private float MoveTime = 0.4f;

    /// <summary>
    /// 粒子原型
    /// </summary>
    public ParticleSystem _Particle;

    /// <summary>
    /// 实例化粒子
    /// </summary>
    private ParticleSystem Particle;
    private void Start()
    {
        Particle = Instantiate(_Particle);
        Particle.Stop();
        // The particle copy is parented at this object's origin, so it follows the object and is
        // destroyed along with it.
        Particle.transform.SetParent(transform);
        Particle.transform.localPosition = Vector3.zero;
        Sequence sequence = DOTween.Sequence();

        // OnTriggerEnter2D can only fire before this callback disables the collider, which is 0.4
        // s with the default MoveTime. The sprite fade below runs at the same time.
        sequence.AppendInterval(MoveTime).AppendCallback(() =>
        {
            GetComponent<BoxCollider2D>().enabled = false;
            Particle.Play();
            MyDelegate.AudioStart(BoomBox);
        });


        // 当爆破管0%时摧毁
        SpriteRenderer SpriteObj = GetComponent<SpriteRenderer>();
        SpriteObj.DOFade(0, 0.4f);
        Destroy(gameObject, 1.5f);
    }


    private void OnTriggerEnter2D(Collider2D Other)
    {
        if (Other.CompareTag(BOX) || Other.CompareTag(SIMPLEBOX))
        {
            Other.GetComponent<AutoDestroy>().BoomSnakeAuto();

        }
        if (Other.CompareTag(PROP))
        {
            Other.GetComponent<PropController>().BoomSnakeAuto();
        }
        if (Other.CompareTag(Reference.AdvertisingBrick))
        {
            Other.GetComponent<AdvertisingBrick>().BoomSnakeAuto();
        }
    }
}
