using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

public class BattleTests
{
    /// <summary>Signed in, a turret equipped, the level select shown.</summary>
    static void LevelSelect(string clearance = "{\"chapter\":\"1\",\"barrier\":\"1\"}")
    {
        Login();
        Post("updateByPlayID", clearance);
        Do("click Main_v/bottom/zao", "drag Main_v/pack_m/UCell0/UItem Main_v/chuan", "click Main_v/go");
    }

    static void Battle()
    {
        LevelSelect();
        Post("propupdate", "{\"fire\":1,\"medicine\":2,\"shield\":2,\"accelerate\":1}");
        Do("click NewGameLevels/lu/item0");
    }

    /// <summary>
    /// These are the counts shown on items i0 to i3, in the order fire, medicine, shield,
    /// accelerate.
    /// </summary>
    static int[] Counts() { return new[] { 0, 1, 2, 3 }.Select(i => int.Parse(Text("GameScene/item/i" + i + "/Text"))).ToArray(); }

    [Fact]
    public void LevelSelectShowsTheReachedBarrierAndIgnoresLaterOnes()
    {
        LevelSelect("{\"chapter\":\"2\",\"barrier\":\"3\"}");
        Assert.Equal("2", Text("NewGameLevels/chapter/num"));
        // Items are zero-based, so item2 is barrier 3, the one reached.
        Assert.True(Find("NewGameLevels/lu/item2/s").activeSelf);
        // item3 is barrier 4, beyond the one reached, so the click leaves the level select open.
        Do("click NewGameLevels/lu/item3");
        Assert.True(Has("NewGameLevels"));
        Do("click NewGameLevels/back");
        Assert.False(Has("NewGameLevels"));
        Assert.True(Has("Main_v"));
    }

    [Fact]
    public void AReachedBarrierLoadsTheBattleScreen()
    {
        LevelSelect("{\"chapter\":\"2\",\"barrier\":\"3\"}");
        Do("click NewGameLevels/lu/item1");
        Assert.False(Has("NewGameLevels"));
        Assert.False(Has("NewLoading"));
        Assert.True(Has("GameScene"));
        Assert.Equal(2, NewGameLevels.selectSublevel);
        Assert.Equal(2, NewGameLevels.current_level_id);
    }

    [Fact]
    public void BattleScreenShowsCountsRunsAfterFiveSecondsAndUsesProps()
    {
        Battle();
        // These are the counts just posted: fire 1, medicine 2, shield 2, accelerate 1.
        Assert.Equal(new[] { 1, 2, 2, 1 }, Counts());
        Assert.NotEqual(UIManager.GameState.run, UIManager.gameState);
        Do("wait 5");
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        PlayerManager.HP = 80;
        foreach (var prop in new[] { "i0", "i1", "i2", "i3" }) Do("send GameScene/item/" + prop + " OnBtnClicked");
        Assert.Equal(new[] { 0, 1, 1, 0 }, Counts());
        Assert.Equal(new[] { 1, 1, 1 }, new[] { UIManager.firePowerProp, UIManager.shieldProp, UIManager.speedProp });
        Assert.Equal(100, PlayerManager.HP);
        // Re-reading the stage bag doesn't bring back props spent in this battle.
        Do("send GameScene/item/i0 getStageBag");
        Assert.Equal(new[] { 0, 1, 1, 0 }, Counts());
    }

    [Fact]
    public void PropsAreRefusedWhenNoneLeftOrInUse()
    {
        Battle();
        Do("send GameScene/item/i0 OnBtnClicked", "send GameScene/item/i2 OnBtnClicked", "send GameScene/item/i3 OnBtnClicked");
        UIManager.firePowerProp = UIManager.speedProp = 0;
        // Fire and speed now have none left, and the shield is still in use, so all three clicks
        // are refused.
        Do("send GameScene/item/i0 OnBtnClicked", "send GameScene/item/i2 OnBtnClicked", "send GameScene/item/i3 OnBtnClicked");
        Assert.Equal(new[] { 0, 2, 1, 0 }, Counts());
        // Medicine goes from 2 to 0, and the third click is refused.
        Do("send GameScene/item/i1 OnBtnClicked", "send GameScene/item/i1 OnBtnClicked", "send GameScene/item/i1 OnBtnClicked");
        Assert.Equal(new[] { 0, 0, 1, 0 }, Counts());
        Do("send GameScene/item/i0 getStageBag");
        Assert.Equal(new[] { 0, 0, 1, 0 }, Counts());
    }

    [Fact]
    public void PauseResumesOrReturnsToTheLevels()
    {
        Battle();
        Do("wait 5", "click GameScene/stop");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);
        Do("click Pause/stop");
        Assert.False(Has("Pause"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Do("send GameScene/item/i0 OnBtnClicked", "click GameScene/stop", "click Pause/ok");
        Assert.False(Has("Pause"));
        Assert.False(Has("GameScene"));
        Assert.True(Has("NewGameLevels"));
        Assert.Equal(0, UIManager.firePowerProp);
    }

    [Fact]
    public void AwardIsCollectedAndProgressMovesOn()
    {
        Battle();
        Do("wait 5", "send GameScene/item/i0 OnBtnClicked", "open GmaeOver_V");
        Assert.Equal(new[] { "1", "1", "1", "1", "110" }, Find("GmaeOver_V/parent").transform.Cast<Transform>().Select(row => row.Find("num").GetComponent<UnityEngine.UI.Text>().text));
        Do("click GmaeOver_V/Button");
        Assert.False(Has("GmaeOver_V"));
        Assert.False(Has("GameScene"));
        // Each count is the bag after this battle plus one of each award. Fire 1 - 1 + 1 = 1,
        // medicine 2 + 1 = 3, shield 3, accelerate 1 + 1 = 2.
        Assert.Equal(new[] { 1, 3, 3, 2 }, new[] { UserMsg.userStage.Fire, UserMsg.userStage.Medicine, UserMsg.userStage.Shield, UserMsg.userStage.Accelerate });
        Assert.Equal("1", Text("NewGameLevels/chapter/num"));
        Assert.True(Find("NewGameLevels/lu/item1/s").activeSelf);
        Do("click NewGameLevels/back");
        // After a reload, the money and bag read back from saved state must match.
        Reload();
        Main_v.Instance.getStageBag();
        Engine.Run(0);
        Assert.Equal("310", UserMsg.users.Money);
        Assert.Equal(new[] { 1, 3, 3, 2 }, new[] { UserMsg.userStage.Fire, UserMsg.userStage.Medicine, UserMsg.userStage.Shield, UserMsg.userStage.Accelerate });
        Do("click Main_v/go", "click NewGameLevels/lu/item1");
        Assert.NotEqual(UIManager.GameState.run, UIManager.gameState);
        Do("send GameScene/item/i0 OnBtnClicked");
        Assert.Equal(0, Counts()[0]);
    }

    [Fact]
    public void AfterBarrierTenTheNextChapterOpens()
    {
        LevelSelect("{\"chapter\":\"1\",\"barrier\":\"10\"}");
        Do("click NewGameLevels/lu/item9", "open GmaeOver_V", "click GmaeOver_V/Button");
        Assert.Equal("2", Text("NewGameLevels/chapter/num"));
        // Barrier 10 is the last of a chapter, so the next one starts at sub-level 1.
        Assert.Equal(1, NewGameLevels.nowSubLevel);
    }

    [Fact]
    public void DoubleAwardAddsItOnceMore()
    {
        Battle();
        Do("open GmaeOver_V", "click GmaeOver_V/double");
        Assert.False(Find("GmaeOver_V/double").activeSelf);
        // Doubling repeats the award, so 110 becomes 220 and the fire count goes from 1 to 2.
        Assert.Equal("220", Text("GmaeOver_V/parent/item(Clone)/num"));
        Assert.Equal(5, Find("GmaeOver_V/parent").transform.childCount);
        Assert.Equal("2", Text("GmaeOver_V/parent/1/num"));
        Assert.Equal("310", UserMsg.users.Money);
        Assert.Equal(2, UserMsg.userStage.Fire);
    }

    [Fact]
    public void ReviveBringsThePlayerBackAtFullHealth()
    {
        Battle();
        Do("click GameScene/stop", "open ReviveShop");
        PlayerManager.HP = 0;
        // Revive needs the confirm flag, and it clears the flag afterwards.
        UIManager.isConfirm = true;
        Do("send SdkCallBack ReBornVideo");
        Assert.Equal(100, PlayerManager.HP);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Equal(1, Time.timeScale);
        Assert.False(UIManager.isConfirm);
        Assert.False(Has("ReviveShop"));
    }
}
