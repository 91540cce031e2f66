using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

public class LegacyScreenTests
{
    [Fact]
    public void GameMenuOpensEachScreenAndExitSavesAndQuits()
    {
        Login();
        Do("open GameMenu", "send GameMenu/StartGame ButtonMessage");
        Assert.True(Has("NewGameLevels"));
        Do("open GameMenu", "send GameMenu/SetAnOption ButtonMessage");
        Assert.True(Has("Setting_v"));
        Do("open GameMenu", "send GameMenu/About ButtonMessage");
        Assert.True(Has("GameInfo"));
        Do("open GameMenu", "send GameMenu/Help ButtonMessage");
        Assert.False(Has("GameMenu"));
        Assert.True(Has("GameHelp"));
        Object.Destroy(Find("Main_v"));
        Do("key Escape");
        Assert.False(Has("GameHelp"));
        Assert.True(Has("Main_v"));
        Object.Destroy(Find("Main_v"));
        Do("open GameHelp", "send GameHelp/Close ButtonMessage");
        Assert.False(Has("GameHelp"));
        Assert.True(Has("Main_v"));
        File.Delete(Path.Combine(Application.persistentDataPath, "UserData.xml"));
        Do("open GameMenu", "key Escape");
        Assert.True(Engine.quitRequested);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "UserData.xml")));
        Engine.quitRequested = false;
        File.Delete(Path.Combine(Application.persistentDataPath, "UserData.xml"));
        Do("open GameMenu", "send GameMenu/ExitGame ButtonMessage");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "UserData.xml")));
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void GameSettingChangesVolumesAndSavesOnClose()
    {
        Login();
        UserData.Instance.user_setting.music_volume = 0.7f;
        Do("open GameSetting");
        Assert.Equal(0.7f, Find("GameSetting/slider1").GetComponent<UISlider>().sliderValue);
        Do("send GameSetting SoundChange 0.4", "send GameSetting/Close ButtonMessage");
        Assert.False(Has("GameSetting"));
        Assert.Contains("<sound_volume>0.4</sound_volume>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "UserData.xml")));
    }

    [Fact]
    public void GoldShopUpgradesUpToTheMaxLevelAndOffersGoldWhenShort()
    {
        Login();
        Do("open GoldShop", "send GoldShop/Button1 ButtonMessage");
        Assert.Equal(1600, UserData.Instance.player_gold_num);
        Assert.Equal("1/5", Find("GoldShop/level_labels0").GetComponent<UILabel>().text);
        Assert.Equal(1.1f, UserData.Instance.player_attribute.attributes[0].ratio);
        UserData.Instance.player_attribute.setAttributeByPropId(11, 5, 1.5f);
        Do("send GoldShop/Button1 ButtonMessage");
        Assert.Equal(1600, UserData.Instance.player_gold_num);
        Assert.False(Has("Rechange_V"));
        UserData.Instance.player_gold_num = 100;
        Do("send GoldShop/Button2 ButtonMessage");
        Assert.Equal(0, UserData.Instance.player_attribute.getAttributeLevelByPropId(12));
        Assert.True(Has("Rechange_V"));
    }

    [Fact]
    public void GoldShopOpenedDuringARunPausesItUntilClosed()
    {
        Login();
        Do("open GoldShop", "send GoldShop/Close ButtonMessage");
        Assert.NotEqual(UIManager.GameState.run, UIManager.gameState);
        UIManager.gameState = UIManager.GameState.run;
        Do("open GoldShop");
        Assert.Equal(UIManager.GameState.Shop, UIManager.gameState);
        Assert.Equal(0, Time.timeScale);
        Do("send GoldShop/Close ButtonMessage");
        Assert.False(Has("GoldShop"));
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameLevelOpensOnlyUnlockedSubLevels()
    {
        Login();
        Do("open GameLevel");
        Assert.Equal("level_unlocked", Find("GameLevel/levels1/Flag").GetComponent<UISprite>().spriteName);
        Assert.Equal("sublevel_locked", Find("GameLevel/levels1/SubLevel_2/Background").GetComponent<UISprite>().spriteName);
        Do("send GameLevel/levels1/SubLevel_2 ButtonMessage");
        Assert.True(Has("GameLevel"));
        Do("send GameLevel/levels1/SubLevel_1 ButtonMessage");
        Assert.False(Has("GameLevel"));
        Assert.True(Has("GameScene"));
        Assert.Equal(6, GameLevel.current_sub_level_info.npc_num);
    }

    [Fact]
    public void GameLevelOpensBothShopsAndClosesToTheMainScreen()
    {
        Login();
        Object.Destroy(Find("Main_v"));
        Do("open GameLevel", "send GameLevel/GoldShop ButtonMessage");
        Assert.True(Find("Shop_V/bg/cont0").activeSelf);
        Object.Destroy(Find("Shop_V"));
        Do("send GameLevel/MoneyShop ButtonMessage");
        Assert.True(Find("Shop_V/bg/cont1").activeSelf);
        Do("send GameLevel/Close ButtonMessage");
        Assert.False(Has("GameLevel"));
        Assert.True(Has("Main_v"));
    }
}
