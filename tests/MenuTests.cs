// The main menu, each feature started from the running Player and checked through `show`, the output,
// PlayerPrefs and the files under GAME_DATA.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// One client is kept in a static field and shared by every call in these tests.
    /// </summary>
    static readonly HttpClient Http = new HttpClient();

    // A first run: the name panel, then Bob.
    string Menu() { Boot(); return Run("wait 2", "type fristNameOK Bob", "click firstOk", "wait 2"); }

    static JsonElement Api(HttpMethod method, string path, string token = null, params string[] form)
    {
        var req = new HttpRequestMessage(method, Environment.GetEnvironmentVariable("GAME_SERVER") + path);
        if (token != null) req.Headers.Add("AccessToken", token);
        if (form.Length > 0)
            req.Content = new FormUrlEncodedContent(Enumerable.Range(0, form.Length / 2).Select(i => new KeyValuePair<string, string>(form[2 * i], form[2 * i + 1])));
        // Send blocks until the server answers; the status code is not checked.
        using var res = Http.Send(req);
        // Each answer must carry its data under res, or GetProperty throws. Clone detaches the
        // element from the parsed document so callers can keep it.
        return JsonDocument.Parse(res.Content.ReadAsStringAsync().Result).RootElement.GetProperty("res").Clone();
    }

    static string NickName(string token) => Api(HttpMethod.Get, "/v1/user", token).GetProperty("NickName").GetString();

    /// <summary>
    /// Here the token goes as a form field, not as the AccessToken header.
    /// </summary>
    static void Score(string token, int score, int mode = 0) =>
        Api(HttpMethod.Post, "/v1/score", null, "AccessToken", token, "Mode", mode.ToString(), "Score", score.ToString());

    static string NewPlayer(string name, int score, int mode = 0)
    {
        // Registering returns the new player's token, which is then used to post that player's
        // score.
        string token = Api(HttpMethod.Post, "/v1/user", null, "NickName", name).GetProperty("AccessToken").GetString();
        Score(token, score, mode);
        return token;
    }

    [Fact]
    public void LaunchPageFadesIntoTheMenu()
    {
        Boot();
        Assert.Contains("scenes: TheLaunchPage, SampleScene", Run("wait 0.5", "show"));
        // Half a second in, the logo is mid-fade, with an alpha strictly between 0.01 and 0.99.
        Assert.InRange(GameObject.Find("LoadLogo").GetComponent<Image>().color.a, 0.01f, 0.99f);
        var shown = Run("wait 1", "show");
        // The line break right after SampleScene shows the launch page has been unloaded.
        Assert.Contains("scenes: SampleScene" + Environment.NewLine, shown);
        Assert.Contains("[ClassicModlBtn]", shown);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)] // offline at launch, online at OK: the name is registered under the token the OK gets
    public void FirstRunAsksTheNameSavesItRegistersItAndGives200Coins(bool onlineAtLaunch)
    {
        if (onlineAtLaunch) WithServer();
        Boot();
        Assert.Contains("[firstOk]", Run("wait 2", "show"));
        if (!onlineAtLaunch) WithServer();
        // OK with an empty name gives a notice and keeps the panel open.
        Assert.Contains("Notice: 请输入用户名", Run("type fristNameOK", "click firstOk", "show"));
        var shown = Run("type fristNameOK Bob", "click firstOk", "wait 2", "show");
        Assert.Contains("playerName: Bob", shown);
        Assert.DoesNotContain("[firstOk]", shown);
        Assert.Equal("Bob", PlayerPrefs.GetString("Name"));
        // The first registration pays 200 coins, and the server knows Bob under the saved token.
        Assert.Equal(200, Gold);
        Assert.Equal("Bob", NickName(PlayerPrefs.GetString("Token")));
    }

    [Fact]
    public void ChangeNameSavesTheNewNameAndRenamesOnTheServer()
    {
        WithServer();
        Menu();
        // NameBack opens the rename field already holding the current name; an empty entry is
        // rejected with a notice.
        Assert.Contains("changeNameOk: Bob", Run("click NameBack", "wait 0.5", "show"));
        Assert.Contains("Notice: 请输入你的名字", Run("type changeNameOk", "click changeOk", "show"));
        var shown = Run("type changeNameOk Alice", "click changeOk", "wait 2", "show");
        Assert.Contains("playerName: Alice", shown);
        Assert.DoesNotContain("[changeOk]", shown);
        Assert.Equal("Alice", PlayerPrefs.GetString("Name"));
        Assert.Equal("Alice", NickName(PlayerPrefs.GetString("Token")));
    }

    [Fact]
    public void EscapeClosesThePanelThenHintsThenQuits()
    {
        Menu();
        Assert.Contains("[PropReturnBtn]", Run("click prop", "wait 0.5", "show"));
        // The first Escape only closes the open panel and shows no exit hint.
        var shown = Run("key Escape", "show");
        Assert.DoesNotContain("[PropReturnBtn]", shown);
        Assert.DoesNotContain("HintText", shown);
        Assert.Contains("HintText: 再按一次退出游戏", Run("key Escape", "show"));
        Assert.False(Engine.Quit);
        // Half a second after the hint, a further press still counts as the second one and quits.
        Run("wait 0.5", "key Escape", "wait 0.1");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void SoundButtonTurnsMusicOffAndOnRemembersItAndGatesEffects()
    {
        Menu();
        var sfx = GameObject.Find("AudioBehavior").GetComponent<AudioSource>();
        Assert.Contains("music: playing", Run("show"));
        var shown = Run("click AudioBtn", "wait 0.2", "show");
        Assert.Contains("sound: off", shown);
        Assert.Contains("music: stopped", shown);
        // With sound off, opening and closing a panel plays no effect.
        Run("click prop", "wait 0.5", "click PropReturnBtn");
        Assert.False(sfx.isPlaying);

        // A new Boot shows that the off setting was saved. The source is then looked up again,
        // because Boot made new objects.
        Boot();
        shown = Run("wait 2", "show");
        Assert.Contains("sound: off", shown);
        Assert.Contains("music: stopped", shown);
        shown = Run("click AudioBtn", "wait 0.2", "show");
        Assert.Contains("sound: on", shown);
        Assert.Contains("music: playing", shown);
        sfx = GameObject.Find("AudioBehavior").GetComponent<AudioSource>();
        Run("click prop", "wait 0.5");
        Assert.True(sfx.isPlaying);
        Assert.Equal("Sound5", sfx.clip.name);
        Assert.Equal(2, PlayerPrefs.GetInt("AudioCon"));
    }

    [Fact]
    public void BackFromTheFifthClassicGameTheDailyTaskAndTheCoinsAreAdded()
    {
        // Four games are already counted today, so this one is the fifth.
        PlayerPrefs.SetInt("TenGamesofTheDay", 4);
        PlayerPrefs.SetString("GameGuide", "True");
        Menu();
        int gold = Gold;
        Run("click ClassicModlBtn", "wait 1");
        // No input is given; up to 120 one-second checks wait for the snake to die on its own.
        for (int i = 0; i < 120 && !Run("show").Contains("scenes: ClassMain, GameOver"); i++) Run("wait 1");
        Assert.Contains("scenes: ClassMain, GameOver", Run("wait 10", "click ClosetheResurrection", "wait 2", "show"));
        int score = ScriptStaticClass.SCORE;
        var shown = Run("click GetGoldConins", "wait 3", "show");
        Assert.Contains("scenes: SampleScene" + Environment.NewLine, shown);
        Assert.Contains("任务已生效", shown);
        Assert.Equal(5, PlayerPrefs.GetInt("TenGamesofTheDay"));
        // Expected coins are the game's score / 2 + 10, a further 10, and a bonus by score band. A
        // score of 750 falls in the 700 band, giving gold + 375 + 10 + 10 + 400.
        int bonus = score >= 2000 ? 800 : score >= 1000 ? 500 : score >= 700 ? 400 : score >= 500 ? 300 : score >= 200 ? 50 : 0;
        Assert.Equal(gold + score / 2 + 10 + 10 + bonus, Gold);
    }

    [Fact]
    public void BackFromATimingGameOnlyTheTimingTaskCanPay()
    {
        PlayerPrefs.SetString("Name", "Bob");
        // The stored Scene tells the menu the last game was Timing. With the classic task already
        // at 10, only the timing task moves, from 5 to 6, and the coins end at 10.
        PlayerPrefs.SetString("Scene", "TimingMain");
        PlayerPrefs.SetInt("TenGamesofTheDay", 10);
        PlayerPrefs.SetInt("ThirteeninningPerDay", 5);
        ScriptStaticClass.GameTime = -60; // the game lasted a minute
        Boot();
        Run("wait 2");
        Assert.Equal(6, PlayerPrefs.GetInt("ThirteeninningPerDay"));
        Assert.Equal(10, Gold);
    }

    [Fact]
    public void PropShopSellsForCoinsSavesTheCountsAndTheGameShowsThem()
    {
        // The Player as started: buy, buy again without the coins, close with Escape and quit with Escape twice.
        Console.SetIn(new StringReader(string.Join("\n", "wait 2", "type fristNameOK Bob", "click firstOk", "wait 2",
            "click prop", "wait 0.5", "click _Button1", "show", "click _Button1", "show", "key Escape", "key Escape", "wait 0.5", "key Escape", "wait 0.1")));
        // Main reads the commands from the replaced standard input, so the whole session, quit
        // included, runs as the real Player would.
        Program.Main();
        var shown = Output.ToString();
        Assert.Contains("CellCntText1: 已有 1", shown);
        Assert.Contains("HitText: 爆破+1", shown);
        Assert.Contains("Notice: 金币不足", shown);
        Assert.True(Engine.Quit);
        // One buy took 120 of the 200 coins, and the 80 left are too few for the second buy.
        Assert.Equal(80, Gold);
        Assert.Equal("0@1@0@0@0@", PlayerPrefs.GetString("ItemCnt"));
        // With the guide marked as seen the game opens directly. The bought count survives a new
        // Boot and shows in the game.
        PlayerPrefs.SetString("GameGuide", "True");
        Boot();
        Assert.Contains("CellCntText1: 已有 1", Run("wait 2", "click prop", "wait 0.5", "show"));
        shown = Run("click PropReturnBtn", "click ClassicModlBtn", "wait 1.5", "show");
        Assert.Contains("scenes: ClassMain", shown);
        Assert.Contains("_ItemCnt: 1", shown);
    }

    [Fact]
    public void SkinShopBuysUnlocksByVideoAndDressesTheSnake()
    {
        Menu();
        var shown = Run("click skin", "wait 0.5", "show");
        // At the start skin 0 is in use and skin 1 costs 200.
        Assert.Contains("BtnText0: 使用中", shown);
        Assert.Contains("BtnText1:      200", shown);
        shown = Run("click Btnskin1", "show");
        // Buying skin 1 spends all 200 coins and puts it in use, so skin 2 then cannot be bought.
        Assert.Equal(0, Gold);
        Assert.Contains("BtnText1: 使用中", shown);
        Assert.Contains("BtnText0: 使用", shown);
        Assert.Contains("[SkinEffectBtn]", shown);
        Assert.Contains("Notice: 金币不足", Run("click SkinEffectBtn", "wait 0.5", "click Btnskin2", "show"));
        Assert.Contains("BtnText0: 使用中", Run("wait 1", "click Btnskin0", "show"));
        // A fresh Skin reads the saved choice, so the switch back to skin 0 was stored.
        Assert.Equal(0, new Skin().LoadInUseID());
        // Skin 10 unlocks by videos, one per click, and shows 1/3 after the first.
        Assert.Contains("RightText10: 1/3", Run("click Btnskin10", "wait 2.5", "show"));
        shown = Run("click Btnskin10", "wait 2.5", "click Btnskin10", "wait 2.5", "show");
        Assert.Contains("BtnText10: 使用中", shown);
        // The line break after the label tells it apart from the longer in-use label, so skin 0 is
        // no longer in use.
        Assert.Contains("BtnText0: 使用" + Environment.NewLine, shown);
        Assert.Equal(10, new Skin().LoadInUseID());
        PlayerPrefs.SetString("GameGuide", "True");
        Run("click SkinEffectBtn", "wait 0.5", "click ReturnMain", "click ClassicModlBtn", "wait 1.5");
        // The chosen skin appears in the game as an active GameAnimHand10 clone.
        Assert.NotNull(GameObject.Find("GameAnimHand10(Clone)"));
        Assert.True(GameObject.Find("GameAnimHand10(Clone)").activeSelf);
    }

    [Fact]
    public void ThreeAdsOwnABackgroundAndGamesShowOnlyOwnedOnes()
    {
        Menu();
        Assert.Contains("BackRightText1: 0/3", Run("click skin", "wait 0.5", "click BtnBack", "show"));
        Assert.Contains("BackRightText1: 1/3", Run("click BackBtnskin1", "wait 2.5", "show"));
        var shown = Run("click BackBtnskin1", "wait 2.5", "click BackBtnskin1", "wait 2.5", "show");
        // After three videos the background is owned: its button is gone and the count 3 is saved
        // in VidoCount.xml.
        Assert.Contains("BackRightText1: <b>已拥有</b>", shown);
        Assert.Contains("[BackEffectBtn]", shown);
        Assert.DoesNotContain("[BackBtnskin1]", shown);
        Assert.Contains("<Back1>3</Back1>", File.ReadAllText(Path.Combine(DataDir, "VidoCount.xml")));
        var seen = new HashSet<string>();
        // The classic scene is loaded 20 times. The set of background sprites must be exactly the
        // two owned ones, so both must turn up.
        for (int i = 0; i < 20; i++)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("ClassMain");
            Run("wait 0.1");
            seen.Add(GameObject.Find("BGImage").GetComponent<SpriteRenderer>().sprite.name);
        }
        Assert.Equal(new[] { "MallBG0", "MallBG1" }, seen.OrderBy(s => s));
    }

    [Theory]
    [InlineData("DailyClassicBtn", "ClassMain")]
    [InlineData("TheDailyTimingBtn", "TimingMain")]
    [InlineData("TenGamesofTheDayBtn", "ClassMain")]
    [InlineData("ThirteeninningPerDayBtn", "TimingMain")]
    public void CoinsPanelVideoShareAndDailyTaskButtons(string button, string scene)
    {
        Menu();
        // Starting from 200 coins, the video adds 50 and counts one watch, and the WeChat share
        // adds another 50.
        Assert.Contains("MoneyText: 200", Run("click money", "wait 0.5", "show"));
        Run("click WatchVideoBtn", "wait 3");
        Assert.Equal(250, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("WatchVideo"));
        Assert.Contains("看视频+50金币", Output.ToString());
        Assert.Contains("[moneyWrchatBtn]", Run("click ShareBtn", "wait 1", "show"));
        Assert.Contains("[share] WeChat", Run("click moneyWrchatBtn", "wait 2"));
        Assert.Equal(300, Gold);
        PlayerPrefs.SetString("GameGuide", "True");
        // Each daily task button opens its own game scene.
        Assert.Contains("scenes: " + scene + Environment.NewLine, Run("click moneyReturnBtn", "wait 1", "click " + button, "wait 1.5", "show"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LeaderboardListsThePlayersFromTheServerOrSaysOffline(bool online)
    {
        if (online)
        {
            WithServer();
            // Adds ten players, P1 to P10, scoring 100 to 1000.
            for (int i = 1; i <= 10; i++) NewPlayer("P" + i, 100 * i);
        }
        Menu();
        // Bob's 550 is posted after Menu, which registered him and stored his token.
        if (online) Score(PlayerPrefs.GetString("Token"), 550);
        var shown = Run("click ranking", "wait 0.3", "show");
        if (!online)
        {
            // Offline, the panel shows a notice and zeros for score and rank.
            Assert.Contains("Notice: 无网络连接!", shown);
            Assert.Contains("myScore: 0", shown);
            Assert.Contains("mySanking: 0", shown);
            return;
        }
        Assert.Contains("myScore: 550", shown);
        // Five players, scoring 600 to 1000, are above 550, so Bob ranks 6.
        Assert.Contains("mySanking: 6", shown);
        shown = Run("wait 0.5", "click RanBtnOn", "wait 1", "show");
        Assert.Contains("myName: Bob", shown);
        var names = shown.Split('\n').Where(l => l.StartsWith("m_TextName: ")).Select(l => l.Trim()).ToList();
        // The list holds ten rows in score order: P10 down to P6, then Bob, then P5 to P2. P1,
        // with 100, would be eleventh and is not shown.
        Assert.Equal(new[] { 10, 9, 8, 7, 6, 0, 5, 4, 3, 2 }.Select(i => "m_TextName: " + (i == 0 ? "Bob" : "P" + i)), names);
        Assert.Contains("m_TextScore: 1000", shown);
        Assert.Contains("m_TxtRanking: 10", shown);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BestScoresComeFromTheServer(bool online)
    {
        if (online)
        {
            WithServer();
            NewPlayer("Ann", 777);
            NewPlayer("Ben", 321, 1);
            NewPlayer("Cid", 500);
        }
        Boot();
        var shown = Run("wait 2", "show");
        // Online, the classic best is the highest mode 0 score, 777 over 500. The timing best
        // comes from the one mode 1 score. Offline, both are 0.
        Assert.Contains("classMainScore: " + (online ? "777" : "0"), shown);
        Assert.Contains("TimingMainScore: " + (online ? "321" : "0"), shown);
    }

    [Fact]
    public void MedalsCountProgressPopUpFlipAndPayOnce()
    {
        Menu();
        // One WeChat share counts 1 of 50 towards Medal13.
        Run("click share", "wait 1", "click WrchatBtn", "wait 2");
        Assert.Contains("Medal13: 杰出外交官\n1/50", Run("click Medal", "wait 0.5", "show"));
        Run("click MedalReturnBtn");
        // 49 more shares reach 50 and bring up the medal pop-up.
        for (int i = 0; i < 49; i++) Run("click WrchatBtn");
        var shown = Run("wait 2", "show");
        Assert.Contains("Descrbetext: 恭喜你获得一个勋章,快翻开看看吧", shown);
        int gold = Gold;
        // mBack flips the medal, names it and pays 300 coins.
        shown = Run("click mBack", "wait 3", "show");
        Assert.Contains("MedalName: 杰出外交官", shown);
        Assert.Contains("Descrbetext: 你获得了\"杰出外交官\"和300金币!!!", shown);
        Assert.Equal(gold + 300, Gold);
        shown = Run("click MedalBg", "wait 1.5", "click Medal", "wait 0.5", "show");
        // Afterwards the medal shows as earned, a further share brings no pop-up, and the coins
        // stay at gold + 300.
        Assert.DoesNotContain("[mBack]", shown);
        Assert.Contains("Medal13: 杰出外交官\n已获得", shown);
        Assert.Contains("Medal0: 爱的托举\n0/10000", shown);
        Assert.DoesNotContain("[mBack]", Run("click MedalReturnBtn", "click WrchatBtn", "wait 3", "show"));
        Assert.Equal(gold + 300, Gold);
    }

    [Fact]
    public void EachShareButtonSharesTheInviteAndPaysThreeTimesADay()
    {
        Menu();
        Assert.Contains("[QQZoneBtn]", Run("click share", "wait 1", "show"));
        var o = Run("click WrchatBtn", "click WrChatMomentsBtn", "click QQBtn", "click QQZoneBtn", "click SinaMicroblogBtn", "wait 3");
        foreach (var p in new[] { "WeChat", "WeChatMoments", "QQ", "QZone", "SinaWeibo" })
            Assert.Contains("[share] " + p + ": ", o);
        // All five messages carry the invite text.
        Assert.Equal(5, o.Split('\n').Count(l => l.StartsWith("[share] ") && l.Contains("我邀请你来")));
        // Only three of the five shares pay 50 each, giving 200 + 150, though both share counters
        // still reach 5.
        Assert.Equal(200 + 3 * 50, Gold);
        Assert.Equal(5, PlayerPrefs.GetInt("ShareGold"));
        Assert.Equal(5, PlayerPrefs.GetInt("ShareMedal"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ANewDayResetsTheDailyCounters(bool online)
    {
        if (online) WithServer();
        var daily = new[] { "WatchVideo", "ShareGold", "TenGamesofTheDay", "ThirteeninningPerDay" };
        PlayerPrefs.SetString("Name", "Bob");
        // A stored day string that is not today's makes Boot reset the daily counters.
        PlayerPrefs.SetString("TimeDay", "200011");
        foreach (var k in daily) PlayerPrefs.SetInt(k, 3);
        Boot();
        Run("wait 2");
        var now = DateTime.Now;
        // The stored day becomes today's in yyyyMMdd form, and all four counters drop to 0, with
        // or without the server.
        Assert.Equal(now.ToString("yyyyMMdd"), PlayerPrefs.GetString("TimeDay"));
        Assert.All(daily, k => Assert.Equal(0, PlayerPrefs.GetInt(k)));
    }

    [Fact]
    public void SavesAPictureToTheGallery()
    {
        Menu();
        string file = Path.Combine(DataDir, "GalleryTest", "Image.png");
        // A send with an unknown texture name prints ArgumentNullException and writes no file.
        Assert.Contains("ArgumentNullException", Run("click share", "wait 1", "send shareUI NativeGalleryTexture2D Nope"));
        Assert.False(File.Exists(file));
        // SaveBtn writes the picture, prints its path, and the file is a 720 by 1280 PNG.
        Assert.Contains("[gallery] saved " + file, Run("click SaveBtn"));
        Assert.Equal((720, 1280), PngSize(file));
    }

}
