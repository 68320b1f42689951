// The rules the game rests on, through the game's own classes on the engine stand-in (objects built in code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SkinTests : GameTest
{
    /// <summary>
    /// Builds fourteen parentless skin cells. Each cell's price is 100 times its index, so the
    /// prices run 0, 100, ..., 1300. Each cell also gets the gold sprite and the two texts that the
    /// skin code writes to.
    /// </summary>
    static SkinCell[] Cells()
    {
        var cells = new SkinCell[14];
        for (int i = 0; i < cells.Length; i++)
        {
            var c = cells[i] = Build.Ui("Skin" + i, null).AddComponent<SkinCell>();
            c.mPrice = 100 * i;
            c._GoldSprite = Build.Obj("Gold" + i, c.transform);
            c.BtnText = Build.Text("BtnText" + i, c.transform);
            c.RightText = Build.Text("RightText" + i, c.transform);
        }
        return cells;
    }

    [Fact]
    public void XmlCreateWritesDefaultsWithCellZeroInUse()
    {
        // Before any Skin.xml exists, the in-use id reads as 0, the same id the defaults later
        // give.
        Assert.Equal(0, new Skin().LoadInUseID());
        var cells = Cells();
        new Skin().XmlCreate(cells);
        Assert.True(File.Exists(Path.Combine(DataDir, "Skin.xml")));
        // After XmlCreate, cell 0 is in use and cell 3 is not owned with a task count of 1. Cell
        // 12 needs 3, and its right text shows that target as progress, "0/3".
        Assert.Equal(SkinType.InUse, cells[0].mSkinType);
        Assert.Equal("使用中", cells[0].BtnText.text);
        Assert.Equal(SkinType.DidnotHave, cells[3].mSkinType);
        Assert.Equal(1, cells[3].TaskCount);
        Assert.Equal(3, cells[12].TaskCount);
        Assert.Equal("0/3", cells[12].RightText.text);
        // Reading after the create still gives 0, so the default file records cell 0 as the one in
        // use.
        Assert.Equal(0, new Skin().LoadInUseID());
    }

    [Fact]
    public void UpdateXmlSavesAndXmlReadRestores()
    {
        var cells = Cells();
        new Skin().XmlCreate(cells);
        // Cell 0 leaves use and cell 4 takes its place. UpdateXml writes these states together
        // with cell 11's game count of 2, and LoadInUseID then reads 4 back from the file.
        cells[0].UpdateSkin(SkinType.GotYou);
        cells[4].UpdateSkin(SkinType.InUse);
        cells[11].GameCount = 2;
        new Skin().UpdateXml(cells);
        Assert.Equal(4, new Skin().LoadInUseID());

        var again = Cells();
        new Skin().XmlCreate(again); // the file exists: no defaults over the saved state
        // The fresh array starts from build defaults, so the states checked below can only come
        // from what XmlRead loads.
        new Skin().XmlRead(again);
        Assert.Equal(SkinType.GotYou, again[0].mSkinType);
        Assert.Equal(SkinType.InUse, again[4].mSkinType);
        Assert.Equal(2, again[11].GameCount);
        // The test never sets a task count of 3 here; it comes from the defaults. The text "2/3"
        // joins the restored game count with that target.
        Assert.Equal(3, again[11].TaskCount);
        Assert.Equal("2/3", again[11].RightText.text);
    }
}

public class MallBacksTests : GameTest
{
    [Fact]
    public void AdsCountToThreeThenTheBackgroundIsOwned()
    {
        // Each sound name the mall plays is collected, so the win sound can be checked after the
        // third ad.
        var sounds = new List<string>();
        MyDelegate.AudioStart = sounds.Add;
        var mall = new GameObject("backUI").AddComponent<MallBacks>();
        var cells = mall.BackMallCell = new BackCell[3];
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i] = Build.Image("Back" + i, null).gameObject.AddComponent<BackCell>();
            cells[i].RightText = Build.Text("RightText" + i, cells[i].transform);
            cells[i].Btnskin = Build.Button("Btnskin" + i, cells[i].transform);
        }
        // No Backeffect exists until a background is won, so the effect checked after the third ad
        // can only be an instance of this prefab.
        mall.BackAnimObj = Build.Prefab(() =>
        {
            var root = Build.Ui("BackAnim", null);
            Build.Ui("Backeffect", root.transform).AddComponent<Backeffect>().mImage = Build.Image("mImage", root.transform);
            return root;
        });
        string file = Path.Combine(DataDir, "VidoCount.xml");
        // Reads, as text, the count stored under the element "Back" plus the id in the root of
        // VidoCount.xml.
        string Saved(int id) => XDocument.Load(file).Root.Element("Back" + id).Value;

        // OnloadBack writes the defaults. Background 0 starts at 3, so it is owned and its button
        // is hidden. Background 1 starts at 0 and is shown as "0/3".
        mall.OnloadBack();
        Assert.Equal("3", Saved(0));
        Assert.Equal("<b>已拥有</b>", cells[0].RightText.text);
        Assert.False(cells[0].Btnskin.gameObject.activeSelf);
        Assert.Equal("0/3", cells[1].RightText.text);

        // Each VideoXmlCount(1) call adds one ad view to background 1. After two views the cell
        // shows 2/3, its button stays active and no effect has been spawned.
        MyDelegate.VideoXmlCount(1);
        MyDelegate.VideoXmlCount(1);
        Assert.Equal("2/3", cells[1].RightText.text);
        Assert.True(cells[1].Btnskin.gameObject.activeSelf);
        Assert.Null(Object.FindObjectOfType<Backeffect>());

        // The third view reaches the target of 3. The count is saved, the cell is marked owned and
        // its button is hidden. The spawned effect shows this background's sprite and "BuyWin" is
        // played.
        MyDelegate.VideoXmlCount(1);
        Assert.Equal("3", Saved(1));
        Assert.Equal("<b>已拥有</b>", cells[1].RightText.text);
        Assert.False(cells[1].Btnskin.gameObject.activeSelf);
        var fx = Object.FindObjectOfType<Backeffect>();
        Assert.NotNull(fx);
        Assert.Same(cells[1].GetComponent<Image>().sprite, fx.mImage.sprite);
        Assert.Contains("BuyWin", sounds);

        // A fourth view leaves the count at 3 and does not touch background 2, so counting stops
        // at the target.
        MyDelegate.VideoXmlCount(1);
        Assert.Equal("3", Saved(1));
        Assert.Equal("0", Saved(2));
    }
}

public class PropBarTests : GameTest
{
    // ITEMCNT "n@" per BurEauPropType; the bar gets a button per non-zero count (ClassMain: not Attract); a press saves n-1.
    [Theory]
    [InlineData("ClassMain", "SpeedCut,Invincible", BurEauPropType.SpeedCut, "2@0@2@1@0@")]
    [InlineData("TimingMain", "Attract,SpeedCut,Invincible", BurEauPropType.Invincible, "2@0@3@0@0@")]
    public void ItemCntMakesButtonsAndAPressSavesTheCount(string scene, string buttons, BurEauPropType press, string saved)
    {
        Boot();
        // The prefs are set before LoadScene so that the scene's controller reads them on start.
        // Using the position order of the InlineData, "2@0@3@1@0@" gives Attract 2, SpeedCut 3 and
        // Invincible 1.
        PlayerPrefs.SetString("Scene", scene);
        PlayerPrefs.SetString("GameGuide", "True");
        PlayerPrefs.SetString("ItemCnt", "2@0@3@1@0@");
        SceneManager.LoadScene(scene);
        Engine.Run(0.1f);
        Assert.Equal(new[] { 2, 0, 3, 1, 0 }, scene == "ClassMain" ? ClassMainController.ItemInfo : TimingMainController.ItemInfo);
        var bar = Object.FindObjectsOfType<BtnProp>();
        Assert.Equal(buttons, string.Join(",", bar.Select(b => b._BurEauPropType)));

        var b = bar.First(x => x._BurEauPropType == press);
        Assert.True(b.GetComponent<Button>().Press());
        // One engine step lets the press take effect before the checks. A Unity object destroyed
        // during that frame then compares equal to null.
        Engine.Step();
        Assert.Equal(saved, PlayerPrefs.GetString("ItemCnt"));
        Assert.Equal(press == BurEauPropType.Invincible, b == null); // the last one used: the button goes
    }
}

public class EquipControllerTests : GameTest
{
    [Fact]
    public void BurEauTypeMapsShopPropsToEquipTypes()
    {
        // The previous handler is put back in finally, so the collecting list does not outlive
        // this test.
        var saved = MyDelegate.EquipDelegate;
        var got = new List<EquipType>();
        MyDelegate.EquipDelegate = got.Add;
        try
        {
            Build.Obj("SnakeManager", null, "SnakeManager");
            var ec = Build.Obj("EquipController", null, "EquipController").AddComponent<EquipController>();
            ec._EquipText = Build.TextMesh("_EquipText", null).transform;
            // BurEauType is called once per enum value in declaration order. The list therefore
            // pins the mapping position by position, for example the third value to SpeedCut.
            foreach (BurEauPropType p in Enum.GetValues(typeof(BurEauPropType))) ec.BurEauType(p);
            Assert.Equal(new[] { EquipType.Magnet, EquipType.Dynamite, EquipType.SpeedCut, EquipType.Invincible, EquipType.Delayed }, got);
        }
        finally { MyDelegate.EquipDelegate = saved; }
    }
}

public class MedalTests : GameTest
{
    [Fact]
    public void ProgressIsStoredAndTheTargetPopsUpOnce()
    {
        MenuPanels.RegisterAssets();
        int hat = (int)MedalType.HatTrick; // target 5
        // Progress of 3 toward the HatTrick target of 5 is stored and shown as the name, a newline
        // and "3/5", with no popup.
        HomeMedalPopUpLogic.RecordProgress(MedalType.HatTrick, 3);
        Assert.Null(GameObject.FindWithTag("Medal"));
        Assert.Equal("帽子戏法\n3/5", HomeMedalPopUpLogic.MedalStates()[hat]);

        // Reaching 5 creates one popup tagged Medal, carrying the medal's name, and turns the
        // stored state into earned.
        HomeMedalPopUpLogic.RecordProgress(MedalType.HatTrick, 5);
        var popup = GameObject.FindWithTag("Medal");
        Assert.NotNull(popup);
        Assert.Equal("帽子戏法", popup.GetComponent<MedalRotate>().Name);
        Assert.Equal("帽子戏法\n已获得", HomeMedalPopUpLogic.MedalStates()[hat]);
        Object.DestroyImmediate(popup);

        // Recording the target again after the popup is gone creates no new popup, so a medal pops
        // up only the first time it is earned.
        HomeMedalPopUpLogic.RecordProgress(MedalType.HatTrick, 5);
        Assert.Null(GameObject.FindWithTag("Medal"));

        // Called without a count, OpenManMedal is earned at once.
        HomeMedalPopUpLogic.RecordProgress(MedalType.OpenManMedal);
        Assert.NotNull(GameObject.FindWithTag("Medal"));
        Assert.EndsWith("已获得", HomeMedalPopUpLogic.MedalStates()[(int)MedalType.OpenManMedal]);
    }
}

public class ReferenceTests : GameTest
{
    [Fact]
    public void NumGoldShortensEachRange()
    {
        // Values below 1000 stay whole. Thousands become K and millions become M, each with at
        // most one decimal and no trailing ".0". For example, 12345 gives 12.3K and 1000000 gives
        // 1M.
        var values = new float[] { 999, 1000, 1500, 10000, 12345, 100000, 350000, 1000000, 4500000 };
        Assert.Equal(new[] { "999", "1K", "1.5K", "10K", "12.3K", "100K", "350K", "1M", "4.5M" },
            values.Select(v => Reference.NumGold(v)).ToArray());
    }
}

public class NetWorkTimeTests : GameTest
{
    /// <summary>
    /// PlayerPrefs keys of the daily counters that a new day sets back to 0.
    /// </summary>
    static readonly string[] Daily = { "WatchVideo", "ShareGold", "TenGamesofTheDay", "ThirteeninningPerDay" };

    [Fact]
    public void WeekIsZeroOnMondayOnly()
    {
        // Week is private, so it is reached by reflection and invoked with year, month and day.
        var week = typeof(NetWorkTime).GetMethod("Week", BindingFlags.Instance | BindingFlags.NonPublic);
        var t = new GameObject("t").AddComponent<NetWorkTime>();
        int W(int y, int m, int d) => (int)week.Invoke(t, new object[] { y, m, d });
        Assert.Equal(0, W(2024, 1, 1));  // Monday (January: the m < 3 branch)
        Assert.Equal(0, W(2025, 6, 2));  // Monday
        Assert.NotEqual(0, W(2025, 6, 1)); // Sunday
        Assert.NotEqual(0, W(2025, 6, 4)); // Wednesday
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ANewDayResetsTheDailyCounters(bool online)
    {
        if (online) WithServer();
        // Sets every daily counter, creates a NetWorkTime and runs the engine briefly so its
        // startup comparison of the stored day runs.
        void Start(int counters)
        {
            foreach (var k in Daily) PlayerPrefs.SetInt(k, counters);
            new GameObject("NetWorkTime").AddComponent<NetWorkTime>();
            Engine.Run(0.1f);
        }
        var now = DateTime.Now;
        string today = now.ToString("yyyyMMdd");
        // "199911" cannot equal today's yyyyMMdd string. The first start therefore sees a new day,
        // zeroes the counters and stores today. The second start finds today stored and leaves the
        // counters at 2.
        PlayerPrefs.SetString("TimeDay", "199911");
        Start(2);
        Assert.All(Daily, k => Assert.Equal(0, PlayerPrefs.GetInt(k)));
        Assert.Equal(today, PlayerPrefs.GetString("TimeDay"));
        if (online) Assert.Contains(today + Environment.NewLine, Output.ToString()); // the server's time was used

        Start(2);
        Assert.All(Daily, k => Assert.Equal(2, PlayerPrefs.GetInt(k)));
    }
}
