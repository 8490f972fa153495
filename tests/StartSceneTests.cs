/*
 * Checks the Start scene's saved defaults, menu buttons, ball shop, ad buttons and tutorial, each
 * test beginning from Play's cleared PlayerPrefs and reset statics. Tests send press, toggle and
 * frames commands, then read texts, panel scales, PlayerPrefs and the prefabs Game keeps for the
 * next round. A panel counts as open or shut by its x scale, once its animation has had time to
 * finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartSceneTests : Play
{
    [Fact]
    public void FirstLaunchSavesTheDefaultsAndTheMenuShowsThem()
    {
        Boot();
        Run("frames 90");
        // A first launch saves every key: coins, bests and deaths at 0, the white and black balls
        // bought and chosen, and NewToPlay at 0.
        string[] keys = { "Money", "BestScoreInSmall", "BestScoreInBig", "DeathTime", "BuyWhiteBall", "ChooseWhiteBall", "BuyBlackBall", "ChooseBlackBall", "NewToPlay" };
        Assert.All(keys, key => Assert.True(PlayerPrefs.HasKey(key)));
        Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 1, 0 }, keys.Select(PlayerPrefs.GetInt));
        Assert.Equal("0", TextOf("MoneyText"));
        Assert.Equal("0", TextOf("DeathTimeText"));
        Assert.Equal("最高分:<size=40>0</size>", TextOf("SmallBestText"));
        Assert.Equal("V1.0", TextOf("VersionText"));
        // With no death saved, the shop hint stays at scale 0 after 90 frames.
        Assert.Equal(0, Find("ShopIntro").transform.localScale.x);
    }

    [Fact]
    public void SavedValuesAreKeptAndTheShopHintGrowsAfterOneSecondOnceDead()
    {
        Boot(("Money", 250), ("DeathTime", 1), ("BestScoreInBig", 42), ("NewToPlay", 1));
        // With one death saved, the hint is still at 0 after 50 frames, about 0.83 s, and past
        // half size by 90.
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

public class MenuTests : Play
{
    [Fact]
    public void AfterTheTutorialTheModesSetTheShotBallsAndLoadMain()
    {
        Boot(("NewToPlay", 1));
        Run("press BtnController BigBallMode");
        Assert.Equal("Main", Host.sceneName);
        // Big mode sets scale 0.42, 10 shots refilled every 0.8 s and mode 1; Small mode sets
        // 0.17, 30, 0.3 s and 2.
        Assert.Equal((0.42f, 10, 0.8f, 1), (Game.SpawnBallPrefab.transform.localScale.x, SpawnController.spawnCountMax, SpawnController.spawnRecoverTime, BtnController.mode));
        Run("press BtnController Return", "press BtnController SmallBallMode");
        Assert.Equal("Main", Host.sceneName);
        Assert.Equal((0.17f, 30, 0.3f, 2), (Game.SpawnBallPrefab.transform.localScale.x, SpawnController.spawnCountMax, SpawnController.spawnRecoverTime, BtnController.mode));
    }

    [Theory]
    [InlineData("BigBallMode")]
    [InlineData("SmallBallMode")]
    public void EachModeOpensTheTutorialUntilItWasPlayed(string mode)
    {
        Boot();
        // mode is static and Play does not reset it, so it is cleared here to show that a
        // first-time press leaves it at 0.
        BtnController.mode = 0;
        Run("press BtnController " + mode);
        // Without NewToPlay, the press opens the tutorial scene New, with the shot ball at scale
        // 1.
        Assert.Equal("New", Host.sceneName);
        Assert.Equal(1, Game.SpawnBallPrefab.transform.localScale.x);
        Assert.Equal(0, BtnController.mode);
    }

    [Fact]
    public void ButtonsOpenCloseAndSwitchThePanelsWithTheClickSound()
    {
        Boot();
        Run("press BtnController OpenHowToPlay", "frames 60");
        Assert.True(Find("HowToPlayPanel").transform.localScale.x > 0.99f);
        // Going to the spawn ball panel shuts the main ball shop, and 60 frames let each panel
        // finish scaling.
        Run("press BtnController CloseHowToPlay", "press BtnController OpenMainBallShopPanel", "press BtnController GoToSpawnBallPanel", "frames 60");
        Assert.True(Find("HowToPlayPanel").transform.localScale.x < 0.01f);
        Assert.True(Find("MainBallShopPanel").transform.localScale.x < 0.01f);
        Assert.True(Find("SpawnBallShopPanel").transform.localScale.x > 0.99f);
        Run("press BtnController GoToMainBallPanel", "frames 60");
        Assert.True(Find("MainBallShopPanel").transform.localScale.x > 0.99f);
        Assert.Equal("Click", Find("BtnController").GetComponent<AudioSource>().clip.name);
    }
}

public class ShopTests : Play
{
    /// <summary>
    /// Reads the image on an item's Choose/ChooseBtn child, whose color differs once the ball is
    /// chosen.
    /// </summary>
    static Image ChooseButton(string item) => Find(item).transform.Find("Choose").Find("ChooseBtn").GetComponent<Image>();

    [Fact]
    public void BuyingAndChoosingABallHoldsAfterARestart()
    {
        Boot(("Money", 300));
        Run("frames 40");
        Assert.True(Find("WhiteBall").GetComponent<Toggle>().isOn);
        Assert.Equal(150, Find("MainBallRow").GetComponent<RectTransform>().anchoredPosition.x);
        Assert.Equal("300￥", Find("GreenBall").transform.Find("Cost").GetComponent<Text>().text);
        Run("toggle GreenBall");
        Assert.True(Find("GreenBall").transform.Find("Buy").gameObject.activeSelf);
        // Buying spends all 300 coins and unlocks the ball, and its choose button stays gray until
        // the ball is chosen.
        Run("press GreenBall Buy", "toggle WhiteBall", "toggle GreenBall");
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("BuyGreenBall")));
        Assert.False(Find("GreenBall").transform.Find("Lock").gameObject.activeSelf);
        Assert.Equal(Color.gray.ToString(), ChooseButton("GreenBall").color.ToString());
        // Choosing sets the main ball prefab's sprite, clears ChooseWhiteBall and hides the white
        // ball's Choose child.
        Run("press GreenBall Choose");
        Assert.Equal("GreenBall", Game.MainBallPrefab.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("ChooseWhiteBall"), PlayerPrefs.GetInt("ChooseGreenBall")));
        Assert.False(Find("WhiteBall").transform.Find("Choose").gameObject.activeSelf);

        // Booting again without clearing PlayerPrefs acts as a restart: the saved choice turns
        // GreenBall on, moves the row to x -150 and sets its button to (0.6, 0.8, 0.34). Colors
        // are compared as strings, to three decimals.
        Game.Boot();
        Run("frames 40");
        Assert.True(Find("GreenBall").GetComponent<Toggle>().isOn);
        Assert.False(Find("WhiteBall").GetComponent<Toggle>().isOn);
        Assert.Equal("GreenBall", Game.MainBallPrefab.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(-150, Find("MainBallRow").GetComponent<RectTransform>().anchoredPosition.x);
        Assert.Equal(new Color(0.6f, 0.8f, 0.34f).ToString(), ChooseButton("GreenBall").color.ToString());
    }

    [Fact]
    public void BuyingWithTooFewCoinsTakesNothingAndSaysSo()
    {
        Boot(("Money", 99));
        // With 99 coins the red ball cannot be bought: nothing is spent, the lock stays, the
        // NotEnough trigger fires and the not-enough clip is set.
        Run("frames 2", "toggle RedBall", "press RedBall Buy");
        Assert.Equal((99, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("BuyRedBall")));
        Assert.True(Find("RedBall").transform.Find("Lock").gameObject.activeSelf);
        Assert.Equal(new[] { "NotEnough" }, Find("NotEnoughText").GetComponent<Animator>().firedTriggers);
        Assert.Equal("NotEnoughMoney", Find("RedBall").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void ChoosingAShotBallClearsOnlyItsOwnGroup()
    {
        Boot(("Money", 100));
        // Choosing a shot ball clears only ChooseBlackBall; ChooseWhiteBall belongs to the main
        // balls and stays at 1.
        Run("frames 2", "toggle BlueBall", "press BlueBall Buy", "press BlueBall Choose");
        Assert.Equal("BlueBall", Game.SpawnBallPrefab.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal((0, 1, 1), (PlayerPrefs.GetInt("ChooseBlackBall"), PlayerPrefs.GetInt("ChooseBlueBall"), PlayerPrefs.GetInt("ChooseWhiteBall")));
        Assert.Equal("WhiteBall", Game.MainBallPrefab.GetComponent<SpriteRenderer>().sprite.name);
    }
}

public class AdTests : Play
{
    [Fact]
    public void AWatchedRewardedVideoPaysThreeHundredCoins()
    {
        Boot(("Money", 5));
        Run("frames 1");
        Assert.True(Find("AddGoldBtn1").activeSelf && Find("AddGoldBtn2").activeSelf);
        // The two ad presses together add 300 to the saved 5.
        Run("press ADController ShowAD", "press ADController ShowNormalAD");
        Assert.Equal(305, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void WithoutAGameIdNoAdIsReadyAndNothingIsPaid()
    {
        Boot();
        // With the GameId emptied before the first frame, no ad is ready, so neither button is
        // found and nothing is paid.
        Find("ADController").GetComponent<ADControll>().GameId = "";
        Run("frames 1", "press ADController ShowAD");
        Assert.False(GameObject.Find("AddGoldBtn1") || GameObject.Find("AddGoldBtn2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
    }
}

public class TutorialTests : Play
{
    [Fact]
    public void TheTutorialTeachesPaysForCoinsAndEndsOnce()
    {
        Boot();
        // The tutorial text changes at frame 302, again after 360 more frames and a tap, again
        // after a coin catch and 600 frames, and clears 120 frames later.
        Run("press BtnController SmallBallMode", "frames 302");
        Assert.Equal("圆心到手指的直线方向射出小球", TextOf("FeelText"));
        Run("frames 360", "tap 270 100");
        Assert.Equal("尝试着吃一些掉下来的金币吧", TextOf("FeelText"));
        Run("contact SpawnBall(Clone) Gold(Clone)", "frames 600");
        Assert.Equal("差不多就这样辣开始真正的游戏吧", TextOf("FeelText"));
        Run("frames 120");
        Assert.Equal("", TextOf("FeelText"));
        Assert.Equal("在体验里获取到了10金币！", TextOf("GoldText"));
        // The tutorial's coin is paid as 10 coins and NewToPlay is saved as 1, so later mode
        // presses load Main.
        Assert.Equal((1, 10), (PlayerPrefs.GetInt("NewToPlay"), PlayerPrefs.GetInt("Money")));
        // 360 frames later no coin is left and the end panel is open, and Return goes to Start.
        Run("frames 360");
        Assert.Equal(0, Host.objects.Count(g => g.name == "Gold(Clone)"));
        Assert.True(Find("EndNewPanel").transform.localScale.x > 0.99f);
        Run("press BtnController Return");
        Assert.Equal("Start", Host.sceneName);
    }
}
