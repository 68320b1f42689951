// Stand-in for the main menu's panels of the unwritten SampleScene (and GameOver's share panel) and the medal popup prefab:
// each builder makes one panel under parent, with its scripts' fields set as the inspector would, and returns it inactive.
using System;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;

public static class MenuPanels
{
    /// <summary>
    /// The three prop tables are read in parallel by index: index 1 is the second name, costs 120
    /// and maps to EquipType.Dynamite. All three must keep the same length and order.
    /// </summary>
    static readonly string[] PropNames = { "吸铁石", "爆破", "减速", "无敌", "延时" };
    static readonly int[] PropPrices = { 100, 120, 80, 150, 100 };
    static readonly EquipType[] PropEquip = { EquipType.Magnet, EquipType.Dynamite, EquipType.SpeedCut, EquipType.Invincible, EquipType.Delayed };
    /// <summary>
    /// Gold prices for skins 0 to 9, with skin 0 free. Skins 10 to 13 are video skins and read no
    /// entry here.
    /// </summary>
    static readonly int[] SkinPrices = { 0, 200, 300, 400, 500, 600, 800, 1000, 1200, 1500 };

    /// <summary>
    /// The cast holds because every object passed in comes from Build.Ui or Build.Image, and both
    /// give a RectTransform.
    /// </summary>
    static RectTransform Rt(GameObject go) => (RectTransform)go.transform;

    /// <summary>
    /// Every panel builder returns through here, so each panel has its fields wired but starts
    /// hidden.
    /// </summary>
    static GameObject Done(GameObject panel) { panel.SetActive(false); return panel; }

    static GameObject[] Stars(string prefix, Transform parent)
    {
        var a = new GameObject[3];
        // Three star images, named prefix0 to prefix2.
        for (int i = 0; i < a.Length; i++) a[i] = Build.Image(prefix + i, parent).gameObject;
        return a;
    }

    public static void RegisterAssets()
    {
        Engine.RegisterAsset("Windows/Medal", Build.Prefab(MedalPopup));
        // One sprite per MedalType name, registered as "Medal/" plus that name, so adding an enum
        // member adds its sprite.
        foreach (var n in Enum.GetNames(typeof(MedalType))) Engine.RegisterAsset("Medal/" + n, Build.Sprite(n));
    }

    static GameObject MedalPopup()
    {
        var go = Build.Ui("MedalPopup", null);
        // The popup is tagged Medal as well as named MedalPopup.
        go.tag = "Medal";
        go.AddComponent<AudioSource>();
        var m = go.AddComponent<MedalRotate>();
        // Two clips, MedalClip0 and MedalClip1, next to the AudioSource on the same root.
        m.Aud = Build.Clips("MedalClip", 2);
        m.BgImage = Build.Image("BgImage", go.transform);
        m.MedalBg = Build.Button("MedalBg", go.transform);
        m.MedalScale = Build.Ui("MedalScale", go.transform);
        // The ring, back button, front face and three texts all hang under MedalScale; the front's
        // picture, name and condition go under mFront.
        var s = m.MedalScale.transform;
        m.mRadColor = Build.Image("mRadColor", s).gameObject;
        m.mBack = Build.Button("mBack", s).gameObject;
        m.mFront = Build.Ui("mFront", s);
        m.mFrontImage = Build.Image("mFrontImage", m.mFront.transform);
        m.MedalName = Build.Text("MedalName", m.mFront.transform);
        m.MedalCondition = Build.Text("MedalCondition", m.mFront.transform);
        m.Handtext = Build.Text("Handtext", s);
        m.Descrbetext = Build.Text("Descrbetext", s);
        m.Bottom = Build.Text("Bottom", s);
        return go;
    }

    public static GameObject Prop(Transform parent)
    {
        var ui = Build.Ui("propUI", parent);
        var pb = ui.AddComponent<PropButton>();
        var mp = ui.AddComponent<MallProps>();
        pb.Money = Build.Text("PropMoney", ui.transform);
        pb.ReturnBtn = Build.Button("PropReturnBtn", ui.transform, "返回");
        // Build.Prefab is called once here, and every prop cell gets this same popup value through
        // _RectTransform.
        var popup = Build.Prefab(() =>
        {
            var root = Build.Ui("PropPopup", null);
            var fx = Build.Ui("Propeffect", root.transform).AddComponent<Propeffect>();
            fx._Image = Rt(Build.Image("_Image", fx.transform).gameObject);
            fx.HitText = Build.Text("HitText", fx.transform);
            return Rt(root);
        });
        mp.GoodMallProps = new GoodCell[PropNames.Length];
        for (int i = 0; i < PropNames.Length; i++)
        {
            // Cells are named Good0 to Good4, and their children carry the same index, e.g. mText1
            // and _Button1. GoldText sits under the cell's button, not the cell.
            var c = Build.Image("Good" + i, ui.transform).gameObject.AddComponent<GoodCell>();
            c.mPrice = PropPrices[i];
            c.mImage = Build.Sprite("Prop" + i);
            c._mEquipType = PropEquip[i];
            c.mText = Build.Text("mText" + i, c.transform, PropNames[i]);
            c.CellCntText = Build.Text("CellCntText" + i, c.transform);
            c._Button = Build.Button("_Button" + i, c.transform);
            c.GoldText = Build.Text("GoldText" + i, c._Button.transform);
            c._RectTransform = popup;
            mp.GoodMallProps[i] = c;
        }
        return Done(ui);
    }

    public static GameObject Skin(Transform parent)
    {
        var ui = Build.Ui("skinUI", parent);
        var t = ui.transform;
        var sb = ui.AddComponent<SkinButton>();
        var ms = ui.AddComponent<MallSkins>();
        var mb = ui.AddComponent<MallBacks>();
        sb.ReturnMain = Build.Button("ReturnMain", t, "返回");
        sb.money = Build.Text("SkinMoney", t);
        var tabs = Build.Ui("SkinTabs", t).transform;
        sb.BtnSkin = Build.Button("BtnSkin", tabs, "皮肤");
        sb.BtnBack = Build.Button("BtnBack", tabs, "背景");
        sb.DiaLogBox = Build.Prefab(() =>
        {
            var d = Build.Image("DiaLogBox", null).gameObject;
            Build.Text("DiaLogText", d.transform, "背景在这里");
            return d;
        });
        var skinPopup = Build.Prefab(() =>
        {
            var root = Build.Ui("SkinPopup", null);
            var fx = Build.Ui("Skineffect", root.transform).AddComponent<Skineffect>();
            fx.gameObject.AddComponent<Animation>();
            fx._Button = Build.Button("SkinEffectBtn", fx.transform, "确定");
            var img = Build.Image("_Image", fx.transform);
            img.gameObject.AddComponent<Animator>();
            fx._Image = Rt(img.gameObject);
            fx._Lig = Build.Image("_Lig", fx.transform).transform;
            fx.SkinStar = Stars("SkinStar", fx.transform);
            fx.controller = new AnimatorOverrideController[7];
            // Seven controllers, SkinAnim7 to SkinAnim13, where slot i is named i + 7. They match
            // the game scene's GameAnimHand7 to GameAnimHand13.
            for (int i = 0; i < 7; i++) fx.controller[i] = new AnimatorOverrideController { name = "SkinAnim" + (i + 7) };
            return Rt(root);
        });
        sb.SkinObj = Build.Ui("SkinObj", t);
        // Fourteen cells, SkinCell0 to SkinCell13, the same count as the game scene's head and
        // body sprite arrays.
        ms.SkinMallCell = new SkinCell[14];
        for (int i = 0; i < 14; i++)
        {
            var c = Build.Image("SkinCell" + i, sb.SkinObj.transform).gameObject.AddComponent<SkinCell>();
            // Cells 0 to 9 cost gold at SkinPrices[i], so cell 3 costs 400. Cells 10 to 13 are
            // video cells priced 0, which means SkinPrices needs at least ten entries.
            c.PurChaseSkin = i < 10 ? PurchaseSkin.Gold : PurchaseSkin.Video;
            c.mPrice = i < 10 ? SkinPrices[i] : 0;
            c.mImage = Build.Sprite("Skin" + i);
            c.RightText = Build.Text("RightText" + i, c.transform);
            c.Btnskin = Build.Button("Btnskin" + i, c.transform);
            // The gold icon sits under the cell's button, next to BtnText.
            c._GoldSprite = Build.Image("_GoldSprite" + i, c.Btnskin.transform).gameObject;
            c.BtnText = Build.Text("BtnText" + i, c.Btnskin.transform);
            c._RectTransform = skinPopup;
            ms.SkinMallCell[i] = c;
        }
        sb.BackObj = Build.Ui("BackObj", t);
        mb.BackMallCell = new BackCell[4];
        // The Back prefix keeps these children's names apart from the skin cells' RightText and
        // Btnskin. Each button starts with the video label.
        for (int i = 0; i < mb.BackMallCell.Length; i++)
        {
            var c = Build.Image("BackCell" + i, sb.BackObj.transform).gameObject.AddComponent<BackCell>();
            c.RightText = Build.Text("BackRightText" + i, c.transform);
            c.Btnskin = Build.Button("BackBtnskin" + i, c.transform);
            c.BtnText = Build.Text("BackBtnText" + i, c.Btnskin.transform, "看视频");
            mb.BackMallCell[i] = c;
        }
        // Unlike the skin popup, this prefab returns the root GameObject rather than its
        // RectTransform.
        mb.BackAnimObj = Build.Prefab(() =>
        {
            var root = Build.Ui("BackPopup", null);
            var fx = Build.Ui("Backeffect", root.transform).AddComponent<Backeffect>();
            fx.gameObject.AddComponent<Animation>();
            fx._Button = Build.Button("BackEffectBtn", fx.transform, "确定");
            fx.mImage = Build.Image("mImage", fx.transform);
            fx._Lig = Build.Image("_Lig", fx.transform).transform;
            fx.BackStar = Stars("BackStar", fx.transform);
            return root;
        });
        // The background list is hidden inside the panel, so the skin list is what shows when the
        // panel is opened. Done then hides the whole panel.
        sb.BackObj.SetActive(false);
        return Done(ui);
    }

    public static GameObject Ranking(Transform parent)
    {
        var ui = Build.Ui("rankingUI", parent);
        var t = ui.transform;
        var sk = ui.AddComponent<SankingButton>();
        sk.RanBtnOn = Build.Button("RanBtnOn", t, "排行榜");
        sk.ReturnBtn = Build.Button("RankingReturnBtn", t, "返回");
        sk.myName = Build.Text("myName", t);
        sk.myScore = Build.Text("myScore", t);
        sk.mySanking = Build.Text("mySanking", t);
        sk.RanInitObj = Build.Ui("RanInitObj", t);
        sk.RanInitTran = Rt(Build.Ui("RanInitTran", sk.RanInitObj.transform));
        sk.Return = Build.Button("Return", sk.RanInitTran, "返回");
        sk.RankingPanel = Rt(Build.Ui("RankingPanel", sk.RanInitTran));
        // A 1000 by 1400 viewport with 1000 by 140 rows fits 1400 / 140 = 10 rows, the same as
        // RanCount.
        sk.RankingPanel.sizeDelta = new Vector2(1000, 1400);
        var loop = sk.RankingPanel.gameObject.AddComponent<LoopListExample>();
        loop.RanCount = 10;
        var content = Build.Ui("RankingAnc", sk.RankingPanel);
        sk.RankingAnc = Rt(content);
        // The list renderer sits on the content under the viewport, and the same component is
        // stored on LoopListExample.
        var dl = loop.m_Dl = content.AddComponent<DynamicInfinityListRenderer>();
        dl.m_CellSize = new Vector2(1000, 140);
        dl.m_ViewPort = sk.RankingPanel;
        dl.m_RenderGO = Build.Prefab(() =>
        {
            // Each row is an Image with a Button and ItemRender, and its three texts are children.
            var row = Build.Image("RankRow", null).gameObject;
            row.AddComponent<Button>();
            var r = row.AddComponent<ItemRender>();
            r.m_TxtRanking = Build.Text("m_TxtRanking", row.transform);
            r.m_TextName = Build.Text("m_TextName", row.transform);
            r.m_TextScore = Build.Text("m_TextScore", row.transform);
            return row;
        });
        return Done(ui);
    }

    /// <summary>sliderController: the menu's loading bar object (SceneLoadAsyn.SliderController).</summary>
    public static GameObject Money(Transform parent, GameObject sliderController)
    {
        var ui = Build.Ui("moneyUI", parent);
        var t = ui.transform;
        var mb = ui.AddComponent<MoneyButton>();
        // This is the same loading bar object that SampleSceneController holds.
        mb.SliderController = sliderController;
        mb.money = Build.Text("MoneyText", t);
        mb.MoneyBtn = Build.Button("MoneyBtn", t, "返回");
        mb.WatchVideoBtn = Build.Button("WatchVideoBtn", t, "看视频");
        mb.ShareBtn = Build.Button("ShareBtn", t, "分享");
        mb.DailyClassicBtn = Build.Button("DailyClassicBtn", t, "每日经典");
        mb.TheDailyTimingBtn = Build.Button("TheDailyTimingBtn", t, "每日计时");
        mb.TenGamesofTheDayBtn = Build.Button("TenGamesofTheDayBtn", t, "每日十局");
        mb.ThirteeninningPerDayBtn = Build.Button("ThirteeninningPerDayBtn", t, "每日十三局");
        // OnShareBtn opens it over the coins panel, which stays open: its own share panel, drawn last.
        mb.moneyShareUI = Share(t, "money");
        return Done(ui);
    }

    /// <summary>Names: prefix + field name (panel "shareUI" without a prefix, else prefix + "ShareUI").</summary>
    public static GameObject Share(Transform parent, string prefix = "")
    {
        var ui = Build.Ui(prefix == "" ? "shareUI" : prefix + "ShareUI", parent);
        var sc = ui.AddComponent<ShareUIControl>();
        // ShareSDK goes on the same object as ShareUIControl.
        ui.AddComponent<ShareSDK>();
        // ShareBg is the panel's first child and SharePlank is ShareBg's first child. SampleScene
        // reaches the plank through GetChild(0).GetChild(0), so these two must be created first.
        var plank = Build.Ui(prefix + "SharePlank", Build.Image(prefix + "ShareBg", ui.transform).transform).transform;
        sc.ReturnBtn = Build.Button(prefix + "ReturnBtn", plank, "返回");
        sc.WrchatBtn = Build.Button(prefix + "WrchatBtn", plank, "微信");
        sc.WrChatMomentsBtn = Build.Button(prefix + "WrChatMomentsBtn", plank, "朋友圈");
        sc.QQBtn = Build.Button(prefix + "QQBtn", plank, "QQ");
        sc.QQZoneBtn = Build.Button(prefix + "QQZoneBtn", plank, "QQ空间");
        sc.SinaMicroblogBtn = Build.Button(prefix + "SinaMicroblogBtn", plank, "微博");
        // The scene's save button: the game over panel saves the record picture, the menu's the invite picture.
        string picture = prefix == "Over" ? "Record" : "Invite";
        // picture is a local fixed before the listener is made, so each panel's save button keeps
        // its own choice.
        Build.Button(prefix + "SaveBtn", plank, "保存图片").onClick.AddListener(() => sc.NativeGalleryTexture2D(picture));
        return Done(ui);
    }

    public static GameObject Medal(Transform parent)
    {
        var ui = Build.Ui("MedalUI", parent);
        var mc = ui.AddComponent<MedalController>();
        mc.MedalTexts = new Text[14];
        // Fourteen texts, named Medal0 to Medal13.
        for (int i = 0; i < 14; i++) mc.MedalTexts[i] = Build.Text("Medal" + i, ui.transform);
        // The wall's close button (a persistent call in the scene): hides the panel.
        Build.Button("MedalReturnBtn", ui.transform, "返回").onClick.AddListener(() => ui.SetActive(false));
        return Done(ui);
    }
}
