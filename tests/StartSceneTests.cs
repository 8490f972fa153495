using System.Linq;
using UnityEngine;
using Xunit;

public class StartSceneTests : Play
{
    [Fact]
    public void FirstLaunchSavesTheDefaultsAndTheMenuShowsThem()
    {
        Boot();
        Run("frames 90");
        string[] keys = { "Money", "BestScoreInSmall", "BestScoreInBig", "DeathTime", "BuyWhiteBall", "ChooseWhiteBall", "BuyBlackBall", "ChooseBlackBall", "NewToPlay" };
        Assert.All(keys, key => Assert.True(PlayerPrefs.HasKey(key)));
        Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 1, 0 }, keys.Select(PlayerPrefs.GetInt));
        Assert.Equal("0", TextOf("MoneyText"));
        Assert.Equal("0", TextOf("DeathTimeText"));
        Assert.Equal("最高分:<size=40>0</size>", TextOf("SmallBestText"));
        Assert.Equal("V1.0", TextOf("VersionText"));
        Assert.Equal(0, Find("ShopIntro").transform.localScale.x);
    }

    [Fact]
    public void SavedValuesAreKeptAndTheShopHintGrowsAfterOneSecondOnceDead()
    {
        Boot(("Money", 250), ("DeathTime", 1), ("BestScoreInBig", 42), ("NewToPlay", 1));
        Run("frames 50");
        Assert.Equal(0, Find("ShopIntro").transform.localScale.x);
        Run("frames 40");
        Assert.True(Find("ShopIntro").transform.localScale.x > 0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("NewToPlay"));
        Assert.Equal("250", TextOf("MoneyText"));
        Assert.Equal("250", TextOf("ShopMoneyText"));
        Assert.Equal("1", TextOf("DeathTimeText"));
        Assert.Equal("最高分:<size=40>42</size>", TextOf("BigBestText"));
    }
}
