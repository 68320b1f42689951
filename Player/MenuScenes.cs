// Stand-in for the scene files TheLaunchPage and SampleScene and the Resources prefabs Windows/Windows, Windows/Hint and UI/*: built in code.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScenes
{
    public static void RegisterAssets()
    {
        // The notice: root (press closes it) > Panel > Frame > Notice text.
        Engine.RegisterAsset("Windows/Windows", Build.Prefab(() =>
        {
            var root = Build.Button("Windows", null);
            var frame = Build.Image("Frame", Build.Image("Panel", root.transform).transform);
            // The Notice text starts empty.
            Build.Text("Notice", frame.transform);
            return root.transform;
        }));
        Engine.RegisterAsset("Windows/Hint", Build.Prefab(() =>
        {
            var root = Build.Button("Hint", null);
            Build.Text("HintText", root.transform, "再按一次退出游戏");
            return root.transform;
        }));
        // Three 720 by 1280 textures registered as UI/Share, UI/Invite and UI/Record. Invite and
        // Record are the pictures the share panels' save buttons ask for.
        foreach (var n in new[] { "Share", "Invite", "Record" })
        {
            var tex = new Texture2D(720, 1280);
            tex.name = n;
            Engine.RegisterAsset("UI/" + n, tex);
        }
    }

    public static void LaunchPage()
    {
        var canvas = Build.Ui("LaunchCanvas", null);
        var page = Build.Image("LoadPageBg", canvas.transform);
        var load = page.gameObject.AddComponent<LoadPage>();
        // LoadPage sits on the background image and holds it as LoadPageBg, with the logo as its
        // child.
        load.LoadPageBg = page;
        load.LoadLogo = Build.Image("LoadLogo", page.transform);
    }

    public static void Sample()
    {
        var canvas = Build.Ui("Canvas", null).transform;
        // The menu background carries LoadAsynScene, so it has started before the bar (SliderController) is hidden.
        var bg = Build.Image("Background", canvas).transform;
        var start = Build.Ui("start", canvas);
        var t = start.transform;
        // The controller is on its own root object. Every menu button is built under start, so
        // they all follow start's active state.
        var c = Build.Obj("SampleSceneController").AddComponent<SampleSceneController>();
        c.start = start;
        c.NameBack = Build.Button("NameBack", t);
        c.playerName = Build.Text("playerName", c.NameBack.transform);
        c.ClassicModlBtn = Build.Button("ClassicModlBtn", t, "经典模式");
        c.TimingModlBtn = Build.Button("TimingModlBtn", t, "限时模式");
        c.share = Build.Button("share", t);
        c.skin = Build.Button("skin", t);
        c.prop = Build.Button("prop", t);
        c.ranking = Build.Button("ranking", t);
        c.money = Build.Button("money", t);
        c.Medal = Build.Button("Medal", t);
        // SampleEndPos is a child of the money button and is handed to GoldMove.
        var endPos = Build.Ui("SampleEndPos", c.money.transform).transform;

        var music = Build.Obj("AudioController");
        music.AddComponent<AudioSource>().clip = AudioClip.Create("Music");
        var audio = music.AddComponent<AudioController>();
        // The sound button is built under start with the menu buttons but is wired to
        // AudioController.
        audio.AudioBtn = Build.Button("AudioBtn", t);
        audio._Sprite = Build.Sprites("Audio", 2);

        var max = Build.Ui("MaxScore", t).AddComponent<MaxScore>();
        // Both best scores start as "0".
        max.classMainScore = Build.Text("classMainScore", max.transform, "0");
        max.TimingMainScore = Build.Text("TimingMainScore", max.transform, "0");

        c.startName = Build.Ui("startName", canvas);
        c.FirstNameBackground = Build.Image("FirstNameBackground", c.startName.transform).gameObject;
        // Each name entry is an InputField with a Text child. The first-name panel stays active at
        // build time, and only the change-name panel is hidden.
        c.fristNameOK = Build.Input("fristNameOK", c.FirstNameBackground.transform);
        c.firstOk = Build.Button("firstOk", c.FirstNameBackground.transform, "OK");
        c.changeName = Build.Ui("changeName", canvas);
        c.changeNameBackground = Build.Image("changeNameBackground", c.changeName.transform).gameObject;
        c.changeNameOk = Build.Input("changeNameOk", c.changeNameBackground.transform);
        c.changeOk = Build.Button("changeOk", c.changeNameBackground.transform, "OK");
        c.changeName.SetActive(false);

        var slider = Build.Ui("SliderController", canvas);
        var loader = bg.gameObject.AddComponent<LoadAsynScene>();
        // _Slider and Progress are children of SliderController, the object also passed to the
        // coins panel.
        loader._Slider = Build.Ui("_Slider", slider.transform).AddComponent<Slider>();
        loader.Progress = Build.Text("Progress", slider.transform, "0%");
        c.SliderController = slider;

        // Each panel comes back hidden from MenuPanels. shareUI has to exist before its plank is
        // read below.
        c.propUI = MenuPanels.Prop(canvas);
        c.skinUI = MenuPanels.Skin(canvas);
        c.rankingUI = MenuPanels.Ranking(canvas);
        c.moneyUI = MenuPanels.Money(canvas, slider);
        c.shareUI = MenuPanels.Share(canvas);
        c.MedalUI = MenuPanels.Medal(canvas);
        // The plank is shareUI's child 0 (ShareBg), then that object's child 0 (SharePlank), which
        // holds the share buttons.
        c.SharePlank = c.shareUI.transform.GetChild(0).GetChild(0);

        var gold = Build.Ui("GoldMove", canvas).AddComponent<GoldMove>();
        // The cast holds because Build.Image goes through Build.Ui, which gives a RectTransform.
        gold.GoldPrefab = Build.Prefab(() => (RectTransform)Build.Image("Gold", null).transform);
        gold.SampleEndPos = endPos;

        var sfx = Build.Obj("AudioBehavior");
        sfx.AddComponent<AudioSource>();
        // These are the same thirteen clips, Sound0 to Sound12, that the game scenes build.
        sfx.AddComponent<AudioBehavior>().mAudioClip = Build.Clips("Sound", 13);
        Build.Obj("Example").AddComponent<Example>();
        Build.Obj("NetWorkTime").AddComponent<NetWorkTime>();
        Build.Obj("MainInterfaceTaskSystem").AddComponent<MainInterfaceTaskSystem>();
    }
}
