// Stand-in for the scene files ClassMain, TimingMain and GameOver and the Resources prefab Windows/RestartDown: built in code.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameScenes
{
    /// <summary>
    /// Both modes share one builder. The flag only decides which mode controller goes on
    /// GameController, whether a TimeText is made, and which music clip plays.
    /// </summary>
    public static void ClassMain() => Game(false);
    public static void TimingMain() => Game(true);

    public static void RegisterAssets()
    {
        Engine.RegisterAsset("Windows/RestartDown", Build.Prefab(() =>
        {
            var go = Build.Obj("RestartDown", null, "RestartDown");
            // The countdown text sits on a RestartDownPanel child, not on the tagged root, and
            // starts at "5".
            go.AddComponent<RestartDown>()._Count = Build.Text("_Count", Build.Ui("RestartDownPanel", go.transform).transform, "5");
            return go;
        }));
    }

    /// <summary>
    /// Ps makes a live particle object in the scene. PsPrefab wraps the same build in Build.Prefab
    /// for fields that hold something to spawn.
    /// </summary>
    static ParticleSystem Ps(string name, Transform parent = null) => Build.Obj(name, parent).AddComponent<ParticleSystem>();
    static ParticleSystem PsPrefab(string name) => Build.Prefab(() => Ps(name));

    // A spawned piece: sprite, collider (trigger or solid), optional Rigidbody2D, tag.
    static GameObject Piece(string name, string tag, float size, bool trigger = false, bool body = true)
    {
        var go = Build.Obj(name, null, tag);
        go.AddComponent<SpriteRenderer>().sprite = Build.Sprite(name);
        var c = go.AddComponent<BoxCollider2D>();
        // Side of the square in world units: 1.1 for blocks, props and bricks, a little under the
        // 1.125 column width; 0.5 for food; 2.5 for the blast piece.
        c.size = new Vector2(size, size);
        c.isTrigger = trigger;
        // Food passes body false, so it has only its trigger collider.
        if (body) go.AddComponent<Rigidbody2D>();
        return go;
    }

    // A numbered block (SimpleBox or barrier Box): AutoDestroy shows its life on the child TextMesh.
    static GameObject Block(string name, bool barrier)
    {
        // Tag equals name, so SimpleBox and Box pieces are told apart by tag.
        var go = Piece(name, name, 1.1f);
        // Each block type gets its own particle prefab named after it, e.g. SimpleBoxParticle or
        // BoxParticle.
        go.AddComponent<AutoDestroy>().particle = PsPrefab(name + "Particle");
        // Only the barrier Box gets AutoDestroyBar in addition to AutoDestroy.
        if (barrier) go.AddComponent<AutoDestroyBar>();
        // The life TextMesh is a child named name + "Life", e.g. SimpleBoxLife or BoxLife.
        Build.TextMesh(name + "Life", go.transform);
        return go;
    }

    static void Game(bool timing)
    {
        // Orthographic size 5 on 1080x1920: five columns 1.125 wide (BlocksManager's 2 * 0.5625), half width 2.8125;
        // the camera sits 3 above the head (SnakeMovement keeps that offset), side walls just outside the columns.
        var camera = Build.Obj("MainCamera", null, "MainCamera");
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.transform.position = new Vector3(0, 3, -10);
        // The walls are children of the camera, so they follow it. Local z 10 under a camera at z
        // -10 puts them at world z 0, the plane the pieces use.
        foreach (var x in new[] { -3.1f, 3.1f })
        {
            var side = Build.Obj(x < 0 ? "SideLeft" : "SideRight", camera.transform, "Sides");
            side.transform.localPosition = new Vector3(x, 0, 10);
            // At 0.5 wide and x = ±3.1, the inner edges are at ±2.85, just past the 2.8125
            // half-width. A height of 14 covers the 10-unit view that orthographic size 5 gives.
            side.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 14);
        }
        var bgImage = Build.Obj("BGImage", camera.transform).AddComponent<SpriteRenderer>();
        // Local z 20 puts the background at world z 10, behind the z 0 play plane, and it scrolls
        // with the camera.
        bgImage.transform.localPosition = new Vector3(0, 0, 20);
        var mallBg = Build.Obj("MallBGSprite").AddComponent<MallBGSprite>();
        // Four backgrounds, MallBG0 to MallBG3. MallBGSprite gets them together with the camera's
        // background renderer.
        mallBg.MallBG = Build.Sprites("MallBG", 4);
        mallBg.BGImage = bgImage;

        var snake = Build.Obj("SnakeManager", null, "SnakeManager");
        var sm = snake.AddComponent<SnakeMovement>();
        // The body part prefab is tagged Snake and has a 0.3 radius circle, 0.6 across, plus its
        // own Rigidbody2D and HitBoxBehavior.
        sm.BodyPrefab = Build.Prefab(() =>
        {
            var p = Build.Obj("BodyPart", null, "Snake");
            p.AddComponent<SpriteRenderer>().sprite = Build.Sprite("BodyPart");
            p.AddComponent<CircleCollider2D>().radius = 0.3f;
            p.AddComponent<Rigidbody2D>();
            p.AddComponent<HitBoxBehavior>();
            return p;
        });
        sm.speed = 4;
        sm.MaxX = 2.4f;
        sm.TextTimeY = 0.5f;
        sm.PartsAmountTextMesh = Build.TextMesh("PartsAmountTextMesh", null);
        sm.SnakeParticleStrike = Ps("SnakeParticleStrike");
        // Six particle systems, SnakeParticle0 to SnakeParticle5, built in the scene and set
        // inactive, not prefabs.
        sm.SnakeParticle = new ParticleSystem[6];
        for (int i = 0; i < 6; i++)
        {
            sm.SnakeParticle[i] = Ps("SnakeParticle" + i);
            sm.SnakeParticle[i].gameObject.SetActive(false);
        }
        var heads = snake.AddComponent<SnakeHeadSprite>();
        // Fourteen head sprites and two sets of fourteen body sprites, indices 0 to 13. This
        // matches the fourteen skin cells in the menu's skin panel.
        heads._SnakeHeadSprite = Build.Sprites("SnakeHead", 14);
        heads._SnakeBodySpriteOne = Build.Sprites("SnakeBodyOne", 14);
        heads._SnakeBodySpriteTwo = Build.Sprites("SnakeBodyTwo", 14);
        // Seven hand prefabs named GameAnimHand7 to GameAnimHand13, so slot i holds number i + 7.
        // This is the same offset as the skin popup's SkinAnim7 to SkinAnim13 controllers.
        heads.GameAnimHand = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // n is declared inside the loop, so each builder captures its own name even if it runs
            // after the loop ends. The for counter i is one shared variable, and capturing it
            // would give every builder its final value.
            string n = "GameAnimHand" + (i + 7);
            heads.GameAnimHand[i] = Build.Prefab(() =>
            {
                var h = Build.Obj(n);
                h.AddComponent<SpriteRenderer>().sprite = Build.Sprite(n);
                h.AddComponent<Animator>();
                return h;
            });
        }

        // Barrier boxes are parented to BlockSetPr, whose managers switch its first 15 children on.
        var blockSet = Build.Obj("BlockSetPr");
        blockSet.AddComponent<BarManager>();
        blockSet.AddComponent<BlockConstManager>();
        var bm = Build.Obj("BlocksManager").AddComponent<BlocksManager>();
        bm.SM = sm;
        bm.BlockSetPr = blockSet.transform;
        // BlockPrefab and BoxPrefab differ only in name and the barrier flag.
        bm.BlockPrefab = Build.Prefab(() => Block("SimpleBox", false));
        bm.BoxPrefab = Build.Prefab(() => Block("Box", true));
        bm.prop = Build.Prefab(() =>
        {
            var go = Piece("Prop", "Prop", 1.1f);
            go.AddComponent<Animator>();
            var pc = go.AddComponent<PropController>();
            pc.propTypeText = Build.Text("propTypeText", go.transform);
            pc.OverCon = new AnimatorOverrideController[6];
            // Names come from casting 0 to 5 to EquipType, so they follow that enum's order. A
            // value with no member prints as its number.
            for (int i = 0; i < 6; i++) pc.OverCon[i] = new AnimatorOverrideController { name = "Prop" + (EquipType)i };
            pc.particle = PsPrefab("PropParticle");
            return go;
        });
        bm.AdveBrick = Build.Prefab(() =>
        {
            var go = Piece("AdvertisingBrick", "AdvertisingBrick", 1.1f);
            var ab = go.AddComponent<AdvertisingBrick>();
            ab.AdvLifeText = Build.Text("AdvLifeText", go.transform);
            ab.mParticle = PsPrefab("AdvParticle");
            return go;
        });
        bm.FoodPrefab = Build.Prefab(() =>
        {
            // Food is a trigger without a Rigidbody2D, unlike the blast piece, which is a trigger
            // with one.
            var go = Piece("Food", "Food", 0.5f, true, false);
            var fb = go.AddComponent<FoodBehavior>();
            fb.spriteBG = Build.Sprites("Food", 4);
            fb.FoodOffsetY = 0.4f;
            Build.TextMesh("FoodAmount", go.transform);
            return go;
        });

        var equip = Build.Obj("EquipController", null, "EquipController").AddComponent<EquipController>();
        equip.mBoom = Build.Prefab(() =>
        {
            // The blast piece has a null tag. The field holds a Transform, so this builder and the
            // next two return go.transform.
            var go = Piece("mBoom", null, 2.5f, true);
            go.AddComponent<Boom>()._Particle = PsPrefab("BoomParticle");
            return go.transform;
        });
        equip._ColliderMan = Build.Prefab(() =>
        {
            var go = Build.Obj("_ColliderMan", null, "ColliderMagnet");
            var c = go.AddComponent<CircleCollider2D>();
            // Radius 4 gives 8 across, wider than the 5.625 that all five 1.125 columns span.
            c.radius = 4;
            c.isTrigger = true;
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<ColliderMagnet>();
            return go.transform;
        });
        // The equip text is a scene object under the camera, not a prefab, so it moves with the
        // view.
        equip._EquipText = Build.TextMesh("_EquipText", camera.transform).transform;
        equip.DelayProps = Build.Prefab(() =>
        {
            var go = Build.Obj("DelayProps");
            go.AddComponent<SpriteRenderer>().sprite = Build.Sprite("DelayProps");
            go.AddComponent<DelayProps>();
            return go.transform;
        });

        var canvas = Build.Ui("GameCanvas", null);
        var gcObj = Build.Obj("GameController", null, "GameController");
        var gc = gcObj.AddComponent<GameController>();
        gc.SM = sm;
        gc.MenuScoreText = Build.Text("MenuScoreText", canvas.transform);
        // Guide is passed as a method group, giving Build.Prefab the same builder shape as the
        // lambdas.
        gc.GuidancePre = Build.Prefab(Guide);
        // _Tran is the single bar under the game canvas. Whichever mode controller is added gets
        // it together with the button prefab and the prop sprites.
        var bar = Build.Ui("_Tran", canvas.transform).transform;
        var btnProp = Build.Prefab(() =>
        {
            // The prefab root is the button itself, with an EventTrigger beside it; _Image and
            // _ItemCnt are its children.
            var b = Build.Button("BtnProp", null);
            b.gameObject.AddComponent<EventTrigger>();
            var bp = b.gameObject.AddComponent<BtnProp>();
            bp._Image = Build.Image("_Image", b.transform);
            bp._ItemCnt = Build.Text("_ItemCnt", b.transform);
            return b.gameObject;
        });
        // Five sprites, BtnProp0 to BtnProp4, the same number as the five props sold in the menu's
        // prop panel.
        var propSprites = Build.Sprites("BtnProp", 5);
        if (timing)
        {
            // The mode controller sits on the same object as GameController. Only this branch
            // creates a TimeText.
            var t = gcObj.AddComponent<TimingMainController>();
            t.TimeText = Build.Text("TimeText", canvas.transform);
            t.BtnProp = btnProp;
            t._Sprite = propSprites;
            t._Tran = bar;
        }
        else
        {
            var c = gcObj.AddComponent<ClassMainController>();
            c.BtnProp = btnProp;
            c._Sprite = propSprites;
            c._Tran = bar;
        }
        Build.Obj("DeathContorller").AddComponent<DeathContorller>().Sm = sm;
        var music = Build.Obj("AudioClass");
        // The music clip depends on the mode: TimingMusic or ClassMusic. The menu's
        // AudioController plays its own clip named "Music".
        music.AddComponent<AudioSource>().clip = AudioClip.Create(timing ? "TimingMusic" : "ClassMusic");
        music.AddComponent<AudioClass>();
        var sounds = Build.Obj("AudioBehavior");
        sounds.AddComponent<AudioSource>();
        // Thirteen clips, Sound0 to Sound12, the same set the menu scene gives its AudioBehavior.
        sounds.AddComponent<AudioBehavior>().mAudioClip = Build.Clips("Sound", 13);
        Build.Obj("Example").AddComponent<Example>();
    }

    // The first-game guide: a root whose child holds HandNoviceGuide (it destroys the root when done).
    static GameObject Guide()
    {
        var root = Build.Ui("GuidancePre", null);
        var g = Build.Ui("HandNoviceGuide", root.transform).AddComponent<HandNoviceGuide>();
        var bg = Build.Image("BGMoveHint", g.transform);
        Build.Text("BGMoveHintText", bg.transform, "按住屏幕左右滑动，蛇跟着手指走");
        g.BGMoveHint = bg.gameObject;
        g.HandDoTween = Build.Image("HandDoTween", bg.transform).gameObject;
        g.SnakeTextHint = Build.Text("SnakeTextHint", bg.transform, "吃数字变长，撞方块得分").gameObject;
        g.OneBtn = Build.Button("OneBtn", bg.transform, "下一步");
        g.TwoBtn = Build.Button("TwoBtn", bg.transform, "开始游戏");
        // Only OneBtn is visible at first; TwoBtn starts inactive next to it.
        g.TwoBtn.gameObject.SetActive(false);
        return root;
    }

    // Loaded additively over ClassMain/TimingMain; uses that scene's AudioBehavior and Example.
    public static void GameOver()
    {
        var canvas = Build.Ui("GameOverCanvas", null);
        var bg = Build.Image("gameOverBackgtound", canvas.transform);
        var c = Build.Obj("GameOverController").AddComponent<GameOverController>();
        c.gameOverBackgtound = bg.gameObject;
        var revive = Build.Image("SnakeOver", bg.transform);
        // Both the revive panel SnakeOver and the result panel GameOver start inactive under the
        // shared background, and the controller holds both.
        revive.gameObject.SetActive(false);
        c.SnakeOver = revive.gameObject;
        c.HandText = Build.Text("HandText", revive.transform, "看视频复活，继续本局");
        c.WatchVideoCometolife = Build.Button("WatchVideoCometolife", revive.transform, "看视频复活");
        // The give-up control is a Text with a Button added, so unlike Build.Button it has no
        // Image behind it.
        c.ClosetheResurrection = Build.Text("ClosetheResurrection", revive.transform, "放弃复活").gameObject.AddComponent<Button>();
        var result = Build.Image("GameOver", bg.transform);
        result.gameObject.SetActive(false);
        c.GameOver = result.gameObject;
        var record = Build.Image("NewScoreImage", result.transform);
        // The record badge stays active but starts fully transparent, with alpha 0, unlike the two
        // hidden panels.
        record.color = new Color(1, 1, 1, 0);
        c.NewScoreImage = record.gameObject;
        c.NowText = Build.Text("NowText", result.transform);
        c.MaxScore = Build.Text("MaxScore", result.transform);
        c.Money = Build.Text("Money", result.transform);
        c.GetGoldConins = Build.Button("GetGoldConins", result.transform, "领取");
        c.WatchVideoRective = Build.Button("WatchVideoRective", result.transform, "看视频双倍领取");
        c.Flaunt = Build.Button("Flaunt", result.transform, "炫耀");
        // With the "Over" prefix the panel is named OverShareUI and its buttons OverReturnBtn and
        // so on, so they never share names with the menu's share panel. Its save button asks for
        // the "Record" picture.
        c.OverShareUI = MenuPanels.Share(canvas.transform, "Over");
        Build.Obj("GameOverMedal").AddComponent<GameOverMedal>();
    }
}
