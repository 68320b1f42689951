// The games, each played from the running Player: menu, mode button, the game scene and GameOver.
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// The tag lookup runs again on every access, so after a scene reload or a revive it reads the
    /// snake of the scene that is loaded now.
    /// </summary>
    static SnakeMovement Sm => GameObject.FindWithTag("SnakeManager").GetComponent<SnakeMovement>();
    /// <summary>
    /// BodyParts[0] is taken as the head. The tests compare its y before and after a wait to tell a
    /// moving snake from a held one.
    /// </summary>
    static Vector3 Head => Sm.BodyParts[0].position;
    static BlocksManager Bm => GameObject.Find("BlocksManager").GetComponent<BlocksManager>();
    /// <summary>
    /// Joins the names with a bare comma, as in "ClassMain,GameOver", unlike the "scenes:" line of
    /// show. Only the GameOver loops use it, and they test with Contains, so the separator does not
    /// matter.
    /// </summary>
    static string Scenes => string.Join(",", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));

    // A returning player (name set, guide seen unless asked) starts a game from the menu.
    void Play(string button = "ClassicModlBtn", bool guide = false, string wait = "wait 1")
    {
        // Prefs are set before Boot so the started game reads them. With a Name stored, the menu
        // opens without the first-run name panel that Menu in MenuTests fills in.
        PlayerPrefs.SetString("Name", "Bob");
        // Leaving GameGuide unset is what makes the game start in Guide mode, as
        // FirstGameShowsTheGuideAndWaitsUntilItEnds checks.
        if (!guide) PlayerPrefs.SetString("GameGuide", "True");
        Boot();
        // Two seconds cover the launch page fading into the menu. The caller's wait then lets the
        // loading bar finish; ModeButtonShowsTheLoadingBarAndOpensTheGame shows one second is
        // enough.
        Run("wait 2", "click " + button, wait);
    }

    // Clears the random board and puts one piece of the scene's own prefab dy above the head; its Start runs in one frame.
    static T Put<T>(GameObject prefab, float dy) where T : Component
    {
        // Children of both the manager and BlockSetPr are removed, so no random block or food lies
        // between the head and the piece. Each child list is copied with ToList before any Destroy
        // call.
        foreach (var parent in new[] { Bm.transform, Bm.BlockSetPr })
            foreach (Transform t in parent.Cast<Transform>().ToList()) Object.Destroy(t.gameObject);
        // One frame between clearing and placing lets the removals take effect before the new
        // piece exists.
        Engine.Step();
        // The clone is parented under the manager, so the next Put clears it too. dy is in world
        // units straight above the head.
        var go = Object.Instantiate(prefab, Head + new Vector3(0, dy, 0), Quaternion.identity, Bm.transform);
        Engine.Step();
        return go.GetComponent<T>();
    }

    static AutoDestroy Block(int life, float dy = 1.5f)
    {
        var b = Put<AutoDestroy>(Bm.BlockPrefab, dy);
        // Set after Put has run Start, so this life replaces whatever Start chose. UpdateText
        // makes the SimpleBoxLife line of show agree with it.
        b.life = life;
        b.UpdateText();
        return b;
    }

    /// <summary>
    /// Loads Medal.xml from the data folder and finds the MedalID whose ID attribute is the enum's
    /// integer value. It returns that entry's Earned text, and First fails the test if the medal
    /// has no entry.
    /// </summary>
    string Medal(MedalType t) => System.Xml.Linq.XDocument.Load(Path.Combine(DataDir, "Medal.xml")).Root.Elements("MedalID")
        .First(e => (string)e.Attribute("ID") == ((int)t).ToString()).Element("Earned").Value;

    // Eats one food in front of the head; returns its amount.
    static int Eat()
    {
        var food = Put<FoodBehavior>(Bm.FoodPrefab, 1);
        int n = food.foodAmount;
        // The amount the piece rolled must lie between 1 and 6. Callers use it to predict score,
        // length and coins.
        Assert.InRange(n, 1, 6);
        // Half a second lets the head cover the one unit to the food. The food being gone
        // afterwards shows it was eaten, not passed.
        Engine.Run(0.5f);
        Assert.True(food == null);
        return n;
    }

    /// <summary>
    /// Takes the last matching line, so when one output holds several shows the newest value wins.
    /// It returns null when no line has the label, which is how the pause test sees the countdown
    /// gone.
    /// </summary>
    static string Line(string output, string name) => output.Split('\n').Select(l => l.TrimEnd('\r')).LastOrDefault(l => l.StartsWith(name + ": "));

    [Fact]
    public void ModeButtonShowsTheLoadingBarAndOpensTheGame()
    {
        PlayerPrefs.SetString("Name", "Bob");
        Boot();
        Assert.DoesNotContain("Progress:", Run("wait 2", "show"));
        // 0.15 s after the click the menu is still the only scene and the progress bar is up, so
        // the switch waits for the bar.
        var shown = Run("click ClassicModlBtn", "wait 0.15", "show");
        Assert.Contains("scenes: SampleScene", shown);
        Assert.Contains("Progress:", shown);
        shown = Run("wait 1", "show");
        Assert.Contains("scenes: ClassMain", shown);
        Assert.Contains("snake: 5 parts", shown);
        // The last game's scene is stored under Scene; BackFromATimingGameOnlyTheTimingTaskCanPay
        // sets that key by hand.
        Assert.Equal("ClassMain", PlayerPrefs.GetString("Scene"));
    }

    [Fact]
    public void FirstGameShowsTheGuideAndWaitsUntilItEnds()
    {
        Play(guide: true);
        var shown = Run("wait 0.5", "show");
        Assert.Contains("BGMoveHintText:", shown);
        Assert.Contains("[OneBtn]", shown);
        Assert.Equal(GameType.Guide, ScriptStaticClass.SnakeGameType);
        // While the guide is shown, the head must hold its height for two seconds.
        float y = Head.y;
        Run("wait 2");
        Assert.Equal(y, Head.y);
        // OneBtn brings up TwoBtn, and TwoBtn ends the guide. The mode then switches to Play and
        // the head climbs more than one unit in a second.
        Assert.Contains("[TwoBtn]", Run("click OneBtn", "show"));
        shown = Run("click TwoBtn", "wait 1", "show");
        Assert.DoesNotContain("BGMoveHintText:", shown);
        Assert.Equal(GameType.Play, ScriptStaticClass.SnakeGameType);
        Assert.True(Head.y > y + 1);
        Assert.Equal("True", PlayerPrefs.GetString("GameGuide"));
    }

    [Fact]
    public void ClassicSnakeSteersEatsBreaksBlocksAndDies()
    {
        Play();
        float y = Head.y;
        // A touch at 900, held for half a second, must move the head up by more than one unit and
        // to the right of x = 1.
        Run("touch 900", "wait 0.5", "release");
        Assert.True(Head.y > y + 1 && Head.x > 1, "head at " + Head);
        int n = Eat();
        var shown = Run("show");
        // Score rises by the food's amount and the snake grows one part per unit. With n = 3, show
        // gives 8 parts and a menu score of 3.
        Assert.Equal(n, ScriptStaticClass.SCORE);
        Assert.Contains("snake: " + (5 + n) + " parts", shown);
        Assert.Contains("MenuScoreText: 分数:" + n, shown);
        Block(20);
        shown = Run("wait 0.4", "show");
        int parts = int.Parse(Line(shown, "PartsAmountTextMesh").Split(' ')[1]);
        // The parts count is the second word of its line. The snake must have lost at least one
        // part to the block, but not all of them yet.
        Assert.InRange(parts, 1, 4 + n);
        // Each lost part takes one life from the block. With n = 3 the snake had 8 parts, so 4
        // left means 4 lost and a life of 16.
        Assert.Equal("SimpleBoxLife: " + (20 - (5 + n - parts)), Line(shown, "SimpleBoxLife"));
        shown = Run("wait 3", "show");
        Assert.Contains("scenes: ClassMain, GameOver", shown);
        Assert.Contains("snake: 0 parts", shown);
        // Three more seconds use up the snake, so all 5 + n parts went into the block: its life
        // ends at 15 - n, that is 12 for n = 3.
        Assert.Equal("SimpleBoxLife: " + (15 - n), Line(shown, "SimpleBoxLife"));
        // The score is raised by hand and one frame is run; after that the medal file must mark
        // KnightOfValor as earned.
        ScriptStaticClass.SCORE = 500 * 2;
        Engine.Step();
        Assert.Equal("1", Medal(MedalType.KnightOfValor));
    }

    [Fact]
    public void PropsGiveTheirEffectWithTheirCaption()
    {
        Play();
        var equip = GameObject.FindWithTag("EquipController").GetComponent<EquipController>();
        // Calling the callback directly skips the pickup; the caption and speed 5 must follow at
        // once.
        equip.EquipTriggerCallback(EquipType.SpeedUp);
        Assert.Contains("_EquipText: 加速", Run("show"));
        Assert.Equal(5, Sm.speed);
        equip.EquipTriggerCallback(EquipType.Invincible);
        Assert.Contains("_EquipText: 无敌", Run("show"));
        Assert.True(ScriptStaticClass.IsInvincible);
        // After 5.2 s the invincibility and its caption are over, while the speed boost still
        // holds; it drops back to 4 three seconds later.
        Assert.DoesNotContain("_EquipText", Run("wait 5.2", "show"));
        Assert.False(ScriptStaticClass.IsInvincible);
        Assert.Equal(5, Sm.speed);
        ScriptStaticClass.IsInvincible = true; // whole until the boost's 8 s are over
        Run("wait 3");
        Assert.Equal(4, Sm.speed);
        // A real pickup: the head breaks a prop block; its (random) type names the caption.
        var prop = Put<PropController>(Bm.prop, 1.2f);
        prop.life = 1;
        // PropTypeIndex is private, so it is read by reflection. Its value indexes the caption
        // array below, so it must be 0, 1 or 2.
        int type = (int)typeof(PropController).GetField("PropTypeIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(prop);
        var shown = Run("wait 0.4", "show");
        Assert.True(prop == null);
        Assert.Contains("_EquipText: " + new[] { "吸铁石", "爆破", "加速" }[type], shown);
    }

    [Fact]
    public void PropBarButtonUsesAPropSavesTheCountAndTenGiveTheMedal()
    {
        // ItemCnt keeps the counts separated by @. Only the second slot, the blast prop, is set
        // here, to 12.
        PlayerPrefs.SetString("ItemCnt", "0@12@0@0@0@");
        Play();
        ScriptStaticClass.IsInvincible = true; // no random block ends the game meanwhile
        var shown = Run("show");
        Assert.Contains("[BtnProp(Clone)]", shown);
        Assert.Contains("_ItemCnt: 12", shown);
        var block = Block(30, 3); // where the blast starts (the camera's spot)
        shown = Run("click BtnProp(Clone)", "show");
        // One click drops a blast, shows its caption, lowers the count to 11 and saves it at once.
        Assert.NotNull(GameObject.Find("mBoom(Clone)"));
        Assert.Contains("_EquipText: 爆破", shown);
        Assert.Contains("_ItemCnt: 11", shown);
        Assert.Equal("0@11@0@0@0@", PlayerPrefs.GetString("ItemCnt"));
        Run("wait 0.5");
        Assert.True(block == null);
        // Eight more uses bring the count to 3 with no medal. The next one, the tenth use of the
        // game, leaves 2, earns YouGotTheXMedal and shows the medal pop-up.
        for (int i = 0; i < 8; i++) Run("click BtnProp(Clone)");
        Assert.Null(GameObject.FindWithTag("Medal"));
        Run("click BtnProp(Clone)");
        Assert.Equal("0@2@0@0@0@", PlayerPrefs.GetString("ItemCnt"));
        Assert.Equal("1", Medal(MedalType.YouGotTheXMedal));
        Assert.NotNull(GameObject.FindWithTag("Medal"));
    }

    [Fact]
    public void TimingClockCountsDownFrom120ThenGameOver()
    {
        // The server and token let the end of the game send the score.
        WithServer();
        PlayerPrefs.SetString("Token", "tok");
        Play("TimingModlBtn", wait: "wait 0.5");
        ScriptStaticClass.IsInvincible = true;
        var shown = Run("show");
        Assert.Contains("scenes: TimingMain", shown);
        Assert.Equal("TimeText: 120 s", Line(shown, "TimeText"));
        float t0 = Time.time;
        Assert.Equal("TimeText: 117 s", Line(Run("wait 3", "show"), "TimeText"));
        // The loop allows at most 300 one-second waits until GameOver appears; the clock alone
        // should end the game after about 117 more.
        for (int s = 0; s < 300 && !Scenes.Contains("GameOver"); s++)
        {
            ScriptStaticClass.IsInvincible = true; // keep the snake alive through the random board
            Run("wait 1");
        }
        // At least 119 s must pass from the reading of 120 to GameOver, so the clock counts down
        // in real game time. The newline after GameOver below makes sure no third scene is loaded.
        Assert.InRange(Time.time - t0, 119, 300);
        shown = Run("show");
        Assert.Contains("scenes: TimingMain, GameOver\n", shown);
        Assert.Equal("TimeText: 0 s", Line(shown, "TimeText"));
        // The first game's medal pops up; closing it leaves the ended clock alone: one GameOver, the game counted once.
        shown = Run("wait 2", "click mBack", "wait 3", "click MedalBg", "wait 3", "show");
        Assert.Contains("scenes: TimingMain, GameOver\n", shown);
        Assert.Equal("TimeText: 0 s", Line(shown, "TimeText"));
        Assert.Equal(1, PlayerPrefs.GetInt("SceneCount"));
        int score = ScriptStaticClass.SCORE;
        // The game is counted once and its score is added once to the cumulative total.
        Assert.Equal(score, PlayerPrefs.GetInt("CumualativeScore"));
        Assert.Contains("TimingMainScore: " + score, Run("click GetGoldConins", "wait 3", "show")); // the best sent as Timing
    }

    [Fact]
    public void TimingDeathHoldsTheClockAndTheReviveRestartsItOnce()
    {
        Play("TimingModlBtn");
        // This is the clock reading at death; it must not change while GameOver is shown.
        string time = Line(Die(30), "TimeText");
        var shown = Run("click mBack", "wait 3", "click MedalBg", "wait 3", "show"); // the first game's medal
        Assert.Contains("scenes: TimingMain, GameOver\n", shown);
        Assert.Equal(time, Line(shown, "TimeText"));
        Run("click WatchVideoCometolife", "wait 3", "wait 5"); // the ad, then the countdown on coming back
        ScriptStaticClass.IsInvincible = true;
        // After the revive's countdown the clock runs again: a reading of 80 must become 76 four
        // seconds later.
        int t = int.Parse(Line(Run("show"), "TimeText").Split(' ')[1]);
        Assert.Equal("TimeText: " + (t - 4) + " s", Line(Run("wait 4", "show"), "TimeText"));
    }

    [Fact]
    public void LeavingPausesComingBackCountsDownThenPlayResumes()
    {
        Play();
        Assert.Contains("music: stopped", Run("focus false", "show"));
        var shown = Run("focus true", "show");
        // Regaining focus pauses the game behind a five-second countdown.
        Assert.Equal("_Count: 5", Line(shown, "_Count"));
        Assert.Equal(GameType.Pause, ScriptStaticClass.SnakeGameType);
        float y = Head.y;
        // Each second lowers the count by one while the head stays put.
        for (int k = 4; k >= 1; k--) Assert.Equal("_Count: " + k, Line(Run("wait 1", "show"), "_Count"));
        Assert.Equal(y, Head.y);
        shown = Run("wait 1", "show");
        // After the fifth second the countdown line is gone, the music plays again and the snake
        // moves on.
        Assert.Null(Line(shown, "_Count"));
        Assert.Contains("music: playing", shown);
        Assert.Equal(GameType.Play, ScriptStaticClass.SnakeGameType);
        Run("wait 0.5");
        Assert.True(Head.y > y + 1);
    }

    AdvertisingBrick Brick()
    {
        var b = Put<AdvertisingBrick>(Bm.AdveBrick, 1.5f);
        // Life 1 makes the brick break on the first hit.
        b.Life = 1;
        b.UpdateText();
        return b;
    }

    [Fact]
    public void AdBrickGivesScoreCoinsAndInvincibilityOnlineNoticeOffline()
    {
        Play();
        Brick();
        var shown = Run("wait 0.4", "show");
        // Without a server the brick only shows a network notice: no score, and play goes on.
        Assert.Contains("Notice: 请检查你的网络连接", shown);
        Assert.Equal(0, ScriptStaticClass.SCORE);
        Assert.Equal(GameType.Play, ScriptStaticClass.SnakeGameType);
        Run("wait 0.5");
        WithServer(); // the network is back for the next brick
        Brick();
        Run("wait 0.4");
        // Online, the brick switches the game into Brick mode. After 2.5 s it has paid 50 points
        // and 200 coins, left the snake invincible, and gone back to Play with music.
        Assert.Equal(GameType.Brick, ScriptStaticClass.SnakeGameType);
        shown = Run("wait 2.5", "show");
        Assert.Contains("Notice: +50分200金币", shown);
        Assert.Equal(50, ScriptStaticClass.SCORE);
        Assert.Equal(200, Gold);
        Assert.True(ScriptStaticClass.IsInvincible);
        Assert.Equal(GameType.Play, ScriptStaticClass.SnakeGameType);
        Assert.Contains("music: playing", shown);
    }

    // Dies on a block; returns GameOver's first screen.
    string Die(int life)
    {
        Block(life);
        // Allows up to 40 quarter-second waits, 10 s in all, for the snake to run out on the
        // block. The 3.2 s after that let GameOver reach its first screen.
        for (int i = 0; i < 40 && !Scenes.Contains("GameOver"); i++) Run("wait 0.25");
        return Run("wait 3.2", "show");
    }

    [Fact]
    public void ReviveByAdThenCloseAndDoubleTheCoins()
    {
        Play();
        var shown = Die(5);
        Assert.Contains("scenes: ClassMain, GameOver", shown);
        Assert.Contains("[WatchVideoCometolife]", shown);
        // Watching the ad closes GameOver, since nothing follows ClassMain in the scene list, and
        // leaves the snake invincible.
        shown = Run("click WatchVideoCometolife", "wait 3", "show");
        Assert.Contains("scenes: ClassMain\n", shown);
        Assert.True(ScriptStaticClass.IsInvincible);
        Run("wait 2");
        // Two seconds on, the revived snake has 20 parts and moves again.
        Assert.Equal(20, Sm.BodyParts.Count);
        Assert.Equal(GameType.Play, ScriptStaticClass.SnakeGameType);
        float y = Head.y;
        Run("wait 0.5");
        Assert.True(Head.y > y + 1);
        Assert.Equal(3, Gold);
        // Invincibility is cleared so the next block can end the game.
        ScriptStaticClass.IsInvincible = false;
        int n = Eat();
        Assert.Contains("[ClosetheResurrection]", Die(30));
        shown = Run("click ClosetheResurrection", "wait 1.6", "show");
        // Closing shows the game's score, the best record and n / 2 + 10 coins, which is 11 for n
        // = 3 with integer division.
        Assert.Contains("NowText: " + n, shown);
        Assert.Contains("MaxScore: 最高记录" + n + "分", shown);
        Assert.Contains("Money: +" + (n / 2 + 10), shown);
        Assert.Equal(1f, GameObject.Find("NewScoreImage").GetComponent<UnityEngine.UI.Image>().color.a);
        Assert.Equal(n, PlayerPrefs.GetInt("ClassMainScore"));
        Assert.Contains("scenes: SampleScene", Run("click WatchVideoRective", "wait 3", "show"));
        // The second ad doubles the reward: with n = 3 the gold goes from 3 to 3 + 22 = 25.
        Assert.Equal(3 + (n / 2 + 10) * 2, Gold);
    }

    [Fact]
    public void CloseShowsTheResultCollectAddsTheCoinsAndTheScoreIsSent()
    {
        WithServer();
        PlayerPrefs.SetString("Token", "tok");
        PlayerPrefs.SetInt("Gold", 100);
        Play();
        int n = Eat();
        Assert.Contains("[ClosetheResurrection]", Die(30));
        var shown = Run("click ClosetheResurrection", "wait 1.6", "show");
        Assert.Contains("NowText: " + n, shown);
        Assert.Contains("Money: +" + (n / 2 + 10), shown);
        using var http = new HttpClient();
        // Reads /v1/score straight from the server named by GAME_SERVER, without a token.
        var best = http.GetStringAsync(System.Environment.GetEnvironmentVariable("GAME_SERVER") + "/v1/score").Result;
        Assert.Contains("\"NormalModeScore\":" + n + ",", best); // this game's new best
        Run("click Flaunt", "wait 1", "click OverSaveBtn"); // the record picture to the gallery
        Assert.Equal((720, 1280), PngSize(Path.Combine(DataDir, "GalleryTest", "Image.png")));
        Run("click OverReturnBtn", "wait 1");
        // Collecting returns to the menu, and 1.5 s later the coins have been added once: 100 + n
        // / 2 + 10.
        Assert.Contains("scenes: SampleScene", Run("click GetGoldConins", "wait 1", "show"));
        Run("wait 1.5");
        Assert.Equal(100 + n / 2 + 10, Gold);
        Run("click money", "wait 0.5", "click WatchVideoBtn", "wait 5"); // the collected coins are not paid again
        Assert.Equal(100 + n / 2 + 10 + 50, Gold);
    }
}
