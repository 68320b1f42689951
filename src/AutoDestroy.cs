/*
 * A block that shows its life as a number and removes itself once that life is zero or less, or
 * once it lies more than 10 units below the snake head. Start scales it to the screen aspect,
 * finds the snake through a tagged object, and draws its life from a range that grows with snake
 * length. BoomSnakeAuto detaches the block, disables its collider and plays a particle before a
 * destroy delayed by 0.4 s.
 */
using UnityEngine;

/// <summary>
/// 方块: 随机生命值显示在数字上, 蛇头每撞一次减一, 为0时消失
/// </summary>
public class AutoDestroy : Reference
{
    #region Snake Movement
    private SnakeMovement SM;
    #endregion
    #region 方块生命值
    [HideInInspector]
    public int life;
    #endregion
    /// <summary>
    /// 蛇身(不是蛇头)碰到后不再移动
    /// </summary>
    [HideInInspector]
    public bool dontMove;
    public ParticleSystem particle;

    private void Start()
    {
        // The scale is relative to a 0.5625 width-to-height ratio. A 1080×1920 screen gives a
        // factor of 1, and 1080×2340 gives about 0.82.
        transform.localScale *= (float)Screen.width / Screen.height / 0.5625f;
        // The snake is needed before life is drawn, because the range's upper bound comes from its
        // length. Random.Range's int upper bound is exclusive, so 10 body parts give a life of 1
        // to 14.
        SM = GameObject.FindGameObjectWithTag(SNAKEMANAGER).GetComponent<SnakeMovement>();
        // 蛇越长方块越硬, 最多49
        life = Random.Range(1, SM.BodyParts.Count / 2 + 10 >= 50 ? 50 : SM.BodyParts.Count / 2 + 10);
        UpdateText();
    }

    private void Update()
    {
        //在蛇头下方太远时销毁
        if (SM.transform.childCount > 0 && transform.position.y - SM.transform.GetChild(0).position.y < -10f)
        {
            Destroy(gameObject);
        }
        if (dontMove)
        {
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        }
    }

    public void UpdateText()
    {
        GetComponentInChildren<TextMesh>().text = "" + life;
        if (life <= 0)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 方块自动爆炸
    /// </summary>
    public void BoomSnakeAuto()
    {
        transform.SetParent(null);
        GetComponent<BoxCollider2D>().enabled = false;
        var go = Instantiate(particle);
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        go.Stop();
        go.Play();
        Destroy(gameObject, 0.4f);
    }
}
