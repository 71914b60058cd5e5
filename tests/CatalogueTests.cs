/*
 * Checks game data and helpers without loading a scene: catalogue lookups the screens depend on,
 * version comparison and the version file, the Messenger event bus, and the JSON export of player
 * records.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CatalogueTests
{
    [Fact]
    public void TheCatalogueHasWhatTheScreensAskFor()
    {
        ResourcesMgr resources = ResourcesMgr.Instance;
        // Every goods id these screens ask for must be in the catalogue.
        foreach (int id in new[] { 4, 33, 44, 51, 52, 53, 54, 55, 56, 57, 63, 64, 78, 79, 80, 81, 82, 83, 84 })
            Assert.NotNull(resources.GetGoods(id));
        foreach (Goods goods in resources.GoodsList)
            Assert.True(goods.ItemType == ItemType.CannonLevelUp || resources.GetItem(goods.ItemId) != null, "goods " + goods.Id);
        Assert.Equal(3, resources.GetItemGiftByItemId(resources.GetGoods(56).ItemId).ItemDic.Count);
        Assert.Equal(17, resources.GetItem(resources.GetGoods(54).ItemId).SkillId);
        Assert.True(resources.GetStage(-1, 1).GetVictoryConditionList().Count > 0);
        Assert.Equal(4, resources.GetStageType(6));
        Assert.Null(resources.GetGoldStage(4));
        Assert.Equal(0.2f, resources.GetLevel(5).ScoreAddition, 3);
        Assert.Equal((int)TaskType.Everyday, resources.GetTask(1).Type);
        Assert.Equal("技能25", resources.GetSkillInfo(25).Name);
        Assert.True(resources.StarList[0].Amount < resources.StarList[1].Amount);
        Assert.Equal("127.0.0.1", Player.Instance.payserverIp);
    }

    [Fact]
    public void VersionsCompareByMajorMinorThenPatch()
    {
        // CheckVersion gives 1 when the second version is newer in major or minor, 2 when it is
        // newer only in patch, 3 when the first is newer in patch, and 0 when they are equal.
        Assert.Equal(1, VersionController.CheckVersion("1.2.3", "1.3.0"));
        Assert.Equal(1, VersionController.CheckVersion("1.9.9", "2.0.0"));
        Assert.Equal(2, VersionController.CheckVersion("1.2.3", "1.2.5"));
        Assert.Equal(3, VersionController.CheckVersion("1.2.6", "1.2.5"));
        Assert.Equal(0, VersionController.CheckVersion("1.2.5", "1.2.5"));
    }

    [Fact]
    public void TheVersionFileWinsOverTheCatalogueUntilDeleted()
    {
        // Deleting first makes the test start from the catalogue's "1.0.0" whatever earlier runs
        // wrote; with no file, GetVersion returns the value it is given.
        VersionController.DeleteVersionResources();
        Assert.Equal("1.0.0", VersionController.GetVersion());
        Assert.Equal("0.9.0", VersionController.GetVersion("0.9.0"));
        VersionController.WriteVersion("1.0.7");
        // The later write wins, and the application's own version stays "1.0.0".
        VersionController.WriteVersion("1.0.8");
        Directory.CreateDirectory(Path.Combine(VersionController.stageConfigDirPath, "1"));
        Assert.Equal("1.0.8", VersionController.GetVersion());
        Assert.Equal("1.0.0", VersionController.GetApplicationVersion());
        // Deleting also removes the stage config directory made above.
        VersionController.DeleteVersionResources();
        Assert.False(Directory.Exists(VersionController.stageConfigDirPath));
        Assert.Equal("1.0.0", VersionController.GetVersion());
    }

    [Fact]
    public void BroadcastsReachTheirListenersAndFailWithNone()
    {
        int heard = 0;
        Callback listener = () => heard++;
        Callback<int> withArg = n => heard += n;
        Messenger.AddListener("test.event", listener);
        Messenger.Broadcast("test.event");
        Messenger<int>.AddListener("test.arg", withArg);
        Messenger<int>.Broadcast("test.arg", 10);
        // The plain listener adds 1 and the int listener adds 10, giving 11.
        Assert.Equal(11, heard);
        Messenger.RemoveListener("test.event", listener);
        Messenger<int>.RemoveListener("test.arg", withArg);
        // After removal, broadcasting an event with no listener throws BroadcastException.
        Assert.Throws<BroadcastException>(() => Messenger.Broadcast("test.event"));
        Assert.Throws<BroadcastException>(() => Messenger<int>.Broadcast("test.arg", 1));
    }

    [Fact]
    public void RecordsExportTheirValues()
    {
        PlayerItem item = new PlayerItem(25, 3);
        item.Amount += 4;
        // An amount of 3 plus 4 exports as 7; a key not in the map reads as 0.
        Assert.Equal("{\"itemId\":25,\"amount\":7}", item.ToJsonString());
        Assert.Equal(7, item.ToJsonMap().Get("amount"));
        Assert.Equal(0, item.ToJsonMap().Get("missing"));
        PlayerStage stage = new PlayerStage { StageId = 3, ChapterId = 1, Star = 2, Score = 150, Gold = 20, Count = 1 };
        Assert.Equal("{\"stageId\":3,\"chapterId\":1,\"star\":2,\"score\":150,\"gold\":20,\"count\":1}", stage.ToJsonString());
        // Seen as its base type, the stage exports four fields.
        Assert.Equal(4, ((PlayerBaseStage)stage).ToJsonMap().Count);
    }
}
