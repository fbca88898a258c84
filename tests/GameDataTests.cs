/*
 * Checks that Main.Sington loads the game's JSON records into typed data, and that edits to those
 * records persist across fresh reads and a rebuilt Main. Both tests start from 5000 coins after
 * Host.Reset, so the reset is expected to drop whatever the other test saved.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GameDataTests
{
    public GameDataTests()
    {
        EngineStandIn.Host.Reset();
    }

    [Fact]
    public void MainReadsGameData()
    {
        Main main = Main.Sington();
        GDEUserDataData user = main.GetUserData();
        Assert.Equal("car1", user.nowcar);
        Assert.Equal(5000, user.money);
        Assert.Equal(0, user.nowScene);
        GDELevelDataData level = main.GetNowLevelData(1);
        Assert.Equal(3, level.nowStars);
        Assert.True(level.isunlcok);
        GDECarData car = main.GetNowCarData();
        Assert.Equal("paint1", car.nowpaint.resouce);
        Assert.Equal(30f, car.handl);
        Assert.Equal(5, main.GetKeysBySchema("Item").Count);
        List<GDEItemData> items = main.GetAnyData<GDEItemData>("Item");
        // items[1] is expected to be paint2, priced 1000 with a red colour; GarageTests buys the
        // same record.
        Assert.Equal("paint2", items[1].Key);
        Assert.Equal(1000, items[1].money);
        Assert.Equal(Color.red, items[1].paintcolor);
        Assert.Equal(13, main.GetGameDate().Count);
        GDECarData none;
        // TryGetCustom sets result to default(T) before the lookup, so a missing key gives false
        // and, for a class such as GDECarData, null.
        Assert.False(GDEDataManager.DataDictionary.TryGetCustom("car9", out none));
        Assert.Null(none);
    }

    [Fact]
    public void ChangesLastInFreshDataAndAfterReload()
    {
        Main.Sington().GetUserData().money -= 100;
        Main.Sington().GetUserData().nowlevel = 4;
        Main.Sington().GetAnyData<GDEItemData>("Item")[1].isunlcok = true;
        Main.Sington().GetNowCarData().nowpaint = Main.Sington().GetAnyData<GDEItemData>("Item")[1];
        // The loop checks the edits once on the live Main and once after DestroyImmediate has
        // removed Main's object. The second pass is expected to read through a new Main and still
        // see 5000 − 100 = 4900 coins, level 4, and paint2 unlocked and chosen.
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(4900, Main.Sington().GetUserData().money);
            Assert.Equal(4, Main.Sington().GetUserData().nowlevel);
            Assert.True(Main.Sington().GetAnyData<GDEItemData>("Item")[1].isunlcok);
            Assert.Equal("paint2", Main.Sington().GetNowCarData().nowpaint.Key);
            Object.DestroyImmediate(Main.Sington().gameObject);
        }
    }
}
