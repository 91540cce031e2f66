using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    public ConfigTests() { TestGame.Start(); }

    [Fact]
    public void EveryConfigLoadsFromTheShippedData()
    {
        Assert.Equal(30, ArtShopConfig.Instance.ArtShopConfig_list.Count);
        Assert.Equal(100, AwardConfig.Instance.AwardConfig_list.Count);
        Assert.Equal(6, GoldPropConfig.Instance.gold_prop_list.Count);
        Assert.Equal(4, MoneyPropConfig.Instance.money_prop_list.Count);
        Assert.Equal(6, MoneyGoldConfig.Instance.money_gold_list.Count);
        Assert.Equal(3, LevelConfig.Instance.levels_num);
        Assert.Equal(30, WeaponConfig.Instance.WeaponConfig_list.Count);
        Assert.Equal(6, RechangeCofig.Instance.Rechange_config_list.Count);
        Assert.Equal("驱逐舰", ((zhanjian)ZhanJianCofig.Instance.zhanjian_configlist[1002]).zhanjia_name);
        for (int chapter = 1; chapter <= 10; chapter++)
            for (int barrier = 1; barrier <= 10; barrier++)
                Assert.True(GuanKaConfig.Instance.isLevels(chapter, barrier));
    }

    [Fact]
    public void ShopLimitIsTheHighestTurretTheBagUnlocks()
    {
        // Bag sizes 0 to 4 unlock turret 1, and 5 unlocks turret 2. 40 is capped at the 30 turrets
        // in the list.
        Assert.Equal(1, ArtShopConfig.Instance.getArtShopConfig_list_limit(0));
        Assert.Equal(1, ArtShopConfig.Instance.getArtShopConfig_list_limit(4));
        Assert.Equal(2, ArtShopConfig.Instance.getArtShopConfig_list_limit(5));
        Assert.Equal(30, ArtShopConfig.Instance.getArtShopConfig_list_limit(40));
        Assert.Same(ArtShopConfig.Instance.ArtShopConfig_list[5], ArtShopConfig.Instance.getArtShopConfig_listId(5));
    }

    [Fact]
    public void GoldPropLevelLookUp()
    {
        Assert.Equal(400, GoldPropConfig.Instance.GetGoldPropByPropAndLevel(11, 2).cost);
        // Level 6 and prop 10 have no row, which gives null rather than an error.
        Assert.Null(GoldPropConfig.Instance.GetGoldPropByPropAndLevel(11, 6));
        Assert.Null(GoldPropConfig.Instance.GetGoldPropByPropAndLevel(10, 1));
    }

    [Fact]
    public void AwardNumPairsItemsWithCounts()
    {
        // Items pair with counts by position, and the unknown item 9 is skipped. Item 4 appears
        // twice, and the later count 2 replaces the 1 instead of adding to it.
        userBagStage bag = AwardConfig.Instance.GetAwardNum(new[] { "1", "2", "9", "3", "4", "4" }, new[] { "5", "6", "7", "8", "1", "2" });
        Assert.Equal(new[] { 5, 6, 8, 2 }, new[] { bag.Fire, bag.Medicine, bag.Shield, bag.Accelerate });
    }

    [Fact]
    public void WavesOfABarrierAreSortedByWave()
    {
        Assert.Equal(new[] { 1, 2 }, GuanKaConfig.Instance.getLevels(3, 10).Select(g => g.Wave));
        // A chapter past the data gives an empty list, not null.
        Assert.Empty(GuanKaConfig.Instance.getLevels(11, 1));
    }

    /// <summary>
    /// Sub-level 3 of level 2 rolls over to level 3, sub-level 1. Level 0 with sub-level 1 gives 0
    /// and 0.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1, 1)]
    [InlineData(2, 0, 2, 1)]
    [InlineData(2, 1, 2, 2)]
    [InlineData(2, 3, 3, 1)]
    [InlineData(0, 1, 0, 0)]
    public void NextLevelAndSubLevel(int level, int sub, int nextLevel, int nextSub)
    {
        Hashtable next = LevelConfig.Instance.getNextLevelAndSubLevelId(level, sub);
        Assert.Equal(nextLevel, next["next_level_id"]);
        Assert.Equal(nextSub, next["next_sub_level_id"]);
    }

    [Fact]
    public void MoneyGoldLookUps()
    {
        Assert.Equal(300, MoneyGoldConfig.Instance.getMoneyGoldByItemId(2).gold);
        Assert.Equal(680, MoneyGoldConfig.Instance.getMoneyGoldByMoneyCode(68).gold);
        Assert.Equal(1280, MoneyGoldConfig.Instance.getMoneyGoldByProductId("gold_1280").gold);
        Assert.Null(MoneyGoldConfig.Instance.getMoneyGoldByItemId(7));
        Assert.Null(MoneyGoldConfig.Instance.getMoneyGoldByMoneyCode(69));
        Assert.Null(MoneyGoldConfig.Instance.getMoneyGoldByProductId("gold_7"));
    }

    [Fact]
    public void PropNamesGiveThePropIdsOfTheMoneyProps()
    {
        // Gold isn't a money prop, so it maps to -1 and its lookup gives null.
        Assert.Equal(new[] { 15, 11, 14, 12, -1 }, new[] { "FirePower", "FixBox", "Shield", "Speed", "Gold" }.Select(MoneyPropConfig.Instance.StringToPropId));
        Assert.Equal(4, MoneyPropConfig.Instance.getMoneyPropByPropName("Speed").item_id);
        Assert.Null(MoneyPropConfig.Instance.getMoneyPropByPropName("Gold"));
    }

    [Fact]
    public void FirstRunSaveGivesGoldAndPropsAndReadsBack()
    {
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "UserData.xml")));
        Assert.Equal(1800, UserData.Instance.player_gold_num);
        Assert.All(new[] { 11, 12, 14, 15 }, id => Assert.Equal(2, UserData.Instance.GetUserProp(id).num));
        // A fresh UserData read back from the file must hold the same gold and prop ratio as the
        // first save.
        UserData.Instance = new UserData();
        GameData.Instance.CreateUserData();
        GameData.Instance.ReadUserData();
        Assert.Equal(1800, UserData.Instance.player_gold_num);
        Assert.Equal(1.5f, UserData.Instance.GetUserProp(12).ratio);
    }
}
