/*
 * A breakable prop block. On Start it scales itself to the screen aspect, finds the equipment and
 * snake managers, rolls a random life and a prop type that depend on scene and height, and picks
 * the matching animator override. HitBoxBehavior lowers life on each head hit. Update removes the
 * prop once it falls far below the snake head, and when life reaches 0 after a snake collision it
 * passes the type as an EquipType to EquipController.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropController : Reference
{
    #region Snake Movement
    [Header("Snake Movement")]
    private SnakeMovement SM;
    #endregion
    #region 装备包获取
    private EquipController _Equip;
    #endregion
    #region 道具类型
    /// <summary>
    /// This index is used both for OverCon and as the EquipType sent on trigger, so the two orders
    /// must stay aligned.
    /// </summary>
    private int PropTypeIndex;
    public Text propTypeText;
    #endregion
    #region 道具动画
    [Header("1吸铁石")]
    [Header("2炸弹")]
    [Header("3加速")]
    [Header("4减速")]
    [Header("5无敌")]
    [Header("6延时")]
    public AnimatorOverrideController[] OverCon;
    #endregion
    #region 道具数
    [HideInInspector]  
    public int life;
    #endregion
    public ParticleSystem particle;
    /// <summary>
    /// This is set only after a collision with a Snake-tagged object, and only then does reaching
    /// zero life trigger the effect.
    /// </summary>
    private bool isPeng;
    private void Start()
    {
        // The scale is taken relative to a 9:16 screen: 1080x1920 gives 1, while 1080x2160 gives
        // 0.5/0.5625 ≈ 0.889.
        transform.localScale *= (float)Screen.width / Screen.height / 0.5625f;
        _Equip = GameObject.Find(EQUIPCONTROLLER).GetComponent<EquipController>();
        SM = GameObject.FindGameObjectWithTag(SNAKEMANAGER).GetComponent<SnakeMovement>();
        // The integer Random.Range excludes its upper bound, which is the smaller of
        // BodyParts/2+10 and 50: 20 parts roll 1..19, and 100 parts are capped to 1..49.
        life = Random.Range(1, SM.BodyParts.Count / 2 + 10 >= 50 ? 50 : SM.BodyParts.Count / 2 + 10);
        // The scene name is read from PlayerPrefs; any other scene leaves PropTypeIndex at 0.
        switch (PlayerPrefs.GetString(SCENE))
        {
            case Reference.TIMINGSCENEMAIN:
                // Above y 48 the timing scene draws from 0-5 and the classic scene from 0-4; lower
                // down they draw from 0-3 and 0-2.
                if (transform.position.y > 48f)
                {
                    PropTypeIndex = Random.Range(0, 6);
                }
                else
                {
                    PropTypeIndex = Random.Range(0, 4);
                }
                break;
            case Reference.CLASSSCENEMAIN:
                if (transform.position.y > 48f)
                {
                    PropTypeIndex = Random.Range(0, 5);
                }
                else
                {
                    PropTypeIndex = Random.Range(0, 3);
                }
                break;
        }
        propTypeText.text = "" + life;
        GetComponent<Animator>().runtimeAnimatorController = OverCon[PropTypeIndex];

        // After 15 seconds of BlocksManager time, a new prop is disabled right after setup.
        if (BlocksManager.ElapsedTime > 15)
        { this.gameObject.SetActive(false); }

    }
    void Update()
    {
        //头部最小表示身体为0，超出属性范围时进行销毁操作
        if (SM.transform.childCount > 0)
        {
            // The prop is destroyed once it is more than 10 units below the snake manager's first
            // child.
            if ((transform.position.y - (SM.transform.GetChild(0).position).y) < -10f)
            {
                Destroy(this.gameObject);
            }
        }
        if (life <= 0)//销毁时进行装备效果触发
        {
            // Destroy waits until the end of the frame, so the trigger code below still runs.
            Destroy(this.gameObject);
            if (!isPeng)
            { return; }
            if (SM.transform.childCount <= 0)
            {
                return;
            }
            #region 并不是经典模式磅到吸铁石，没有报错只有逻辑警告，情记  --年4月5号
            // For index 5 the prop's position is recorded before the callback.
            if (PropTypeIndex == 5)
            { EquipController.DelColliderPos = transform.position; }
            _Equip.EquipTriggerCallback((EquipType)PropTypeIndex);
            #endregion
        }
    }
    public void UpdateText()
    {
        propTypeText.text = "" + life;
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
        // A collision with anything not tagged Snake destroys the prop without triggering an
        // effect.
        if (collision.transform.tag != SNAKE)
        {
            Destroy(this.gameObject);
            return;
        }
        isPeng = true;
    }
    /// <summary>
    /// 道具自动爆炸
    /// </summary>
    public void BoomSnakeAuto()
    {
        this.transform.SetParent(null);
        // With the collider off, no more hits reach the prop; the particle is parented at its
        // center and plays for 0.4 s before the prop is destroyed.
        this.GetComponent<BoxCollider2D>().enabled = false;
        var go = Instantiate(particle);
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        go.Stop();
        go.Play();
        Destroy(this.gameObject, 0.4f);
    }
}
