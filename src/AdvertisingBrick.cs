/*
 * Runs one advertising brick in the snake game. On start it scales itself to the screen's aspect
 * ratio and draws a random life, which its text shows. Each frame it caches network reachability
 * and removes itself once it falls far below the snake's head. When UpdateText finds the life at
 * zero, it either just destroys the brick or, with a long enough snake and a network, marks the
 * game as in a brick ad, pauses music and asks the MyDelegate ad delegates to play a video.
 * Collisions destroy prop and box objects, and BoomSnakeAuto plays a particle burst before
 * removal.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvertisingBrick : Reference
{
    //先声明变量
    [HideInInspector]
    public int Life;
    public Text AdvLifeText;
    private SnakeMovement SM;
    public ParticleSystem mParticle;
    private bool IsOffline;//判断网络

    private void Start()
    {
        //寻找蛇对象
        SM = GameObject.FindWithTag(Reference.SNAKEMANAGER).GetComponent<SnakeMovement>();
        //根据手机进行适配，筛选出非18：9全面屏进行适配调整
        this.transform.localScale *=(float)UnityEngine.Screen.width/ UnityEngine.Screen.height / 0.5625f;
        //生命值随机生成
        Life = Random.Range(01, 16);
        //将生命值赋给子对象
        AdvLifeText.text = string.Concat(Life);
    }
    private void Update()
    {
        //判断蛇盘子里有几个蛇头，如果不为空并且蛇头走到10点之下，解决广告砖没有销毁bug。
        if (SM.transform.childCount > 0)
        {
            // For example, a brick at y 2 with the first child at y 10 gives -8, which is below
            // -7, so the brick is removed.
            if (this.transform.position.y - SM.transform.GetChild(0).position.y < -7)
            {
                Destroy(this.gameObject);//销毁广告砖块
            }
        }
        //最后获得网络连接的状态
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // IsOffline is true when the network is unreachable.
            IsOffline = true;
        }
        else
        {
            IsOffline = false;
        }
    }

    /// <summary>
    /// 用来更新广告砖的生命值数量
    /// </summary>
    public void UpdateText()
    {
        AdvLifeText.text = string.Concat(Life);
        if (Life <= 0)
        {
            //获取平台平台逻辑
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                Destroy(this.gameObject);
                return;
            }
            //如果蛇小于三节
            if (SM.transform.childCount <= 2)
            {
                Destroy(this.gameObject);
            }
            else
            {
                if (IsOffline)
                {
                    //弹出窗口作为网络的提醒
                    Windows("请检查你的网络连接", 0.6f);
                    Destroy(this.gameObject);
                    return;
                }
                //赋值吃到广告砖的逻辑
                ScriptStaticClass.SnakeGameType = GameType.Brick;
                ScriptStaticClass.mVideoType = VideoType.Brick;

                //暂停背景音乐
                MyDelegate.AudioPause(true);
                //请求视频广告
                MyDelegate.AdvertDelegatePlay();
                if (Application.platform == RuntimePlatform.Android)
                {
                    //安卓平台重新加载广告
                    MyDelegate.AdvertDelegateUnload();
                    MyDelegate.AdvertDelegateLoad();
                }
                Destroy(this.gameObject);
            }
        }
    }
    //掉落后碰撞
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == PROP || collision.transform.tag == SIMPLEBOX || collision.transform.tag == BOX)
        {
            Destroy(collision.gameObject);
        }

    }
    public void BoomSnakeAuto()
    {
        transform.SetParent(null);
        GetComponent<BoxCollider2D>().enabled = false;
        ParticleSystem _Particle = Instantiate(mParticle);
        _Particle.transform.SetParent(transform);
        _Particle.transform.localPosition = Vector3.zero;
        _Particle.Stop();
        _Particle.Play();
        Destroy(gameObject, 0.4f);
    }
}
