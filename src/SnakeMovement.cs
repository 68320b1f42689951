/*
 * Drives the snake, whose segments are instantiated as children and listed in BodyParts with the
 * head first. Each frame, Update prunes destroyed segments, records the head position and redraws
 * the length label. Only in the Play state does it move the snake. Once BodyParts is empty and no
 * children remain, it switches to Death and loads the game-over scene additively. Move pushes the
 * head upward, steers it toward the pointer's x, pulls each segment toward the one ahead, and
 * keeps the camera at its starting height offset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 蛇: 生成蛇身(子物体, 第一个是蛇头), 蛇头向上走并跟随手指, 身体逐节跟随, 相机跟随蛇头, 没有蛇身时死亡
/// </summary>
public class SnakeMovement : Reference
{
    #region 蛇身
    [Header("蛇身预制体")]
    public GameObject BodyPrefab;
    public int BeginSize = 5;
    [HideInInspector]
    public List<Transform> BodyParts = new List<Transform>();
    [Header("蛇长度数字")]
    public TextMesh PartsAmountTextMesh;
    [Header("数字在蛇头上方的距离")]
    public float TextTimeY = 0.5f;
    private const float PartGap = 0.35f;//新加的一节与上一节的距离
    #endregion

    #region 移动
    public float speed = 5f;
    [Header("身体跟随的插值, 与速度一起改变, 间距不变")]
    public float LerpTimeY = 0.19f;
    [Header("左右移动的边界")]
    public float MaxX = 4f;
    private const float SteerLerp = 12f;//蛇头跟随手指的快慢
    private float CameraOffsetY;//相机与蛇头的高度差, 取场景里的初始值
    private Vector3 LastHeadPos;//蛇头最后的位置, 复活时从这里长出
    #endregion

    #region 粒子
    public ParticleSystem SnakeParticleStrike;//撞击方块
    [Header("道具粒子, 按 EquipType 顺序")]
    public ParticleSystem[] SnakeParticle;
    #endregion

    void Awake()
    {
        // BlocksManager 在 Awake 里按蛇头高度生成方块, 所以蛇身在 Awake 里生成
        LastHeadPos = transform.position;
        // The first part spawns at the manager's own position, and each later part spawns 0.35
        // below the one before it.
        for (int i = 0; i < BeginSize; i++)
        {
            AddBodyPart();
        }
        if (Camera.main != null)
        {
            // The offset is measured once, so the camera keeps whatever height gap the scene
            // starts with.
            CameraOffsetY = Camera.main.transform.position.y - LastHeadPos.y;
        }
    }

    void Update()
    {
        // Destroyed segments compare equal to null under Unity's overloaded ==, so they are
        // dropped here before any index is used.
        BodyParts.RemoveAll(p => p == null);
        if (BodyParts.Count > 0)
        {
            LastHeadPos = BodyParts[0].position;
        }
        UpdateText();
        if (ScriptStaticClass.SnakeGameType != GameType.Play)
        {
            return;
        }
        if (BodyParts.Count == 0)
        {
            // 被撞掉的蛇头会延迟销毁, 全部销毁后才死亡
            if (transform.childCount == 0)
            {
                ScriptStaticClass.SnakeGameType = GameType.Death;
                // The saved scene key tells the timed mode apart, and only that mode stops its
                // timer at death.
                if (PlayerPrefs.GetString(SCENE) == TIMINGSCENEMAIN)
                {
                    MyDelegate.TimingAction(false);//复活时再开始计时
                }
                MyDelegate.AudioStart(DEAD);
                SceneManager.LoadScene(SCENEGAMEOVER, LoadSceneMode.Additive);
            }
            return;
        }
        Move();
    }

    #region 移动
    private void Move()
    {
        Transform head = BodyParts[0];
        Vector3 pos = head.position + new Vector3(0, speed * Time.deltaTime, 0);
        Camera cam = Camera.main;
        // 手指按下时左右跟随手指, 点道具栏时不动
        if (cam != null && Input.GetMouseButton(0) && !ScriptStaticClass.EventInputBool)
        {
            float x = Mathf.Clamp(cam.ScreenToWorldPoint(Input.mousePosition).x, -MaxX, MaxX);
            // The lerp factor is 12 × deltaTime, so at 60 fps the head closes 20% of its gap to
            // the finger each frame.
            pos.x = Mathf.Lerp(pos.x, x, SteerLerp * Time.deltaTime);
        }
        head.position = pos;
        for (int i = 1; i < BodyParts.Count; i++)
        {
            // LerpTimeY is a fraction per frame, not scaled by time. At 0.19, each segment closes
            // 19% of its gap to the one ahead every frame.
            BodyParts[i].position = Vector3.Lerp(BodyParts[i].position, BodyParts[i - 1].position, LerpTimeY);
        }
        if (cam != null)
        {
            Vector3 c = cam.transform.position;
            // Only y follows the head, while the camera's x and z stay as placed.
            cam.transform.position = new Vector3(c.x, pos.y + CameraOffsetY, c.z);
        }
    }
    #endregion

    #region 加一节身体
    public void AddBodyPart()
    {
        BodyParts.RemoveAll(p => p == null);
        // A new part goes 0.35 below the current tail, so a tail at y 2 gives 1.65. With no parts
        // left, it starts from the last head position.
        Vector3 pos = BodyParts.Count > 0 ? BodyParts[BodyParts.Count - 1].position - new Vector3(0, PartGap, 0) : LastHeadPos;
        GameObject part = Instantiate(BodyPrefab, pos, Quaternion.identity, transform);
        BodyParts.Add(part.transform);
        UpdateText();
    }
    #endregion

    #region 长度数字跟着蛇头
    private void UpdateText()
    {
        if (PartsAmountTextMesh == null)
        {
            return;
        }
        PartsAmountTextMesh.text = "" + BodyParts.Count;
        if (BodyParts.Count > 0)
        {
            // The label is reparented only when the head changes, so it moves to the new head
            // after the old head is destroyed.
            if (PartsAmountTextMesh.transform.parent != BodyParts[0])
            {
                PartsAmountTextMesh.transform.parent = BodyParts[0];
            }
            PartsAmountTextMesh.transform.position = BodyParts[0].position + new Vector3(0, TextTimeY, 0);
        }
    }
    #endregion
}
