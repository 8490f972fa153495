/*
 * Plays whole rounds of the Main scene: each test boots with chosen saves, presses a mode button,
 * sends frame, tap, touch and contact commands, and then checks scene objects, statics and
 * PlayerPrefs. Frame counts assume a Time.deltaTime of 1/60 s, so 60 frames make one second.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : Play
{
    /// <summary>
    /// NewToPlay = 1 is saved last, so it wins over any NewToPlay in saves and the mode button
    /// loads Main rather than the tutorial.
    /// </summary>
    static void Round(string mode = "BigBallMode", params (string key, int value)[] saves)
    {
        Boot(saves.Append(("NewToPlay", 1)).ToArray());
        Run("press BtnController " + mode);
    }

    /// <summary>
    /// Counts every live copy with this name, so a test can show that none are left, which Find
    /// cannot.
    /// </summary>
    static int Count(string name) => Host.objects.Count(g => g.name == name);

    [Fact]
    public void ARoundPlacesWallsAndBallThenDropsPickupsUntilGameOver()
    {
        Round();
        Assert.Equal((-2.8125f, 2.8125f, 5f, -5f), (Find("Left").transform.position.x, Find("Right").transform.position.x, Find("Top").transform.position.y, Find("Bottom").transform.position.y));
        Vector3 ball = Find("MainBall(Clone)").transform.position;
        Assert.InRange(ball.x, -2, 1);
        Assert.Equal(4, ball.y);
        // No coin appears in the first 118 frames, and one appears at the top wall's height, y 5,
        // four frames later.
        Run("frames 118");
        Assert.Equal(0, Count("Gold(Clone)"));
        Run("frames 4");
        Assert.Equal(5, Find("Gold(Clone)").transform.position.y);
        // By frame 307, two coins and one slow-time item have fallen.
        Run("frames 185");
        Assert.Equal((2, 1), (Count("Gold(Clone)"), Count("Time(Clone)")));
        Run("offscreen MainBall(Clone)", "frames 600");
        Assert.True(BallTrigger.gameOver);
        Assert.Equal(0, Count("Gold(Clone)") + Count("Time(Clone)"));
    }

    [Fact]
    public void ATapInTheSpawnAreaShootsTowardItFromBasePosAndTheCountRefills()
    {
        Round();
        // BigBallMode refills one shot every 0.8 s, which is 48 frames. Two shots leave 8, one
        // shot is back at frame 55, and by frame 245 the count is full again.
        Run("tap 270 200", "touch 100 300", "frames 40");
        GameObject shot = Find("SpawnBall(Clone)");
        Assert.Equal(0.42f, shot.transform.localScale.x);
        Assert.Equal(0, shot.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(10, shot.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.Equal("8", TextOf("SpawnCountText"));
        Run("frames 15");
        Assert.Equal("9", TextOf("SpawnCountText"));
        Run("frames 190");
        Assert.Equal(0, Count("SpawnBall(Clone)"));
        Assert.Equal("10", TextOf("SpawnCountText"));
        // Doubling the frame time must not change the launch speed, and finally restores 1/60 for
        // later tests.
        Time.deltaTime = 1f / 30;
        try
        {
            Run("tap 270 200", "frames 1");
            Assert.Equal(10, Find("SpawnBall(Clone)").GetComponent<Rigidbody2D>().velocity.y, 3);
        }
        finally { Time.deltaTime = 1f / 60; }
    }

    [Fact]
    public void AMissAndAnEmptyCountCostNothing()
    {
        Round();
        // A tap at y 900 is outside the spawn area, so it shows the Miss hint and spends no shot.
        Run("tap 270 900");
        Assert.Equal(new[] { "Miss" }, Find("MissHint").GetComponent<Animator>().firedTriggers);
        Assert.Equal("10", TextOf("SpawnCountText"));
        // The eleventh tap finds the count at 0 and makes no ball.
        Run(Enumerable.Repeat("tap 270 200", 11).ToArray());
        Assert.Equal(10, Count("SpawnBall(Clone)"));
        Assert.Equal("0", TextOf("SpawnCountText"));
    }

    [Fact]
    public void ShotBallsHittingTheMainBallAreCounted()
    {
        Round();
        // Contacts are counted whichever side reports them.
        Run("tap 270 200", "contact SpawnBall(Clone) MainBall(Clone)", "contact MainBall(Clone) SpawnBall(Clone)");
        Assert.Equal("2", TextOf("CountText"));
    }

    [Fact]
    public void AShotBallCatchingACoinPaysTenAndShowsTheEffects()
    {
        Round("BigBallMode", ("Money", 5));
        // The saved 5 plus 10 for the coin gives 15, and the effect canvas is gone 48 frames
        // later.
        Run("frames 125", "tap 270 200", "contact SpawnBall(Clone) Gold(Clone)");
        Assert.Equal((15, 1), (PlayerPrefs.GetInt("Money"), ScoreController.addGoldTime));
        Assert.Equal((0, 1, 1), (Count("Gold(Clone)"), Count("GoldParticle(Clone)"), Count("AddGoldCanvas(Clone)")));
        Run("frames 48");
        Assert.Equal(0, Count("AddGoldCanvas(Clone)"));
    }

    [Fact]
    public void TheSlowTimeItemSlowsTheMainBallForItsZone()
    {
        Round();
        Run("frames 250", "tap 270 200", "contact SpawnBall(Clone) Time(Clone)", "frames 1");
        Rigidbody2D ball = Find("MainBall(Clone)").GetComponent<Rigidbody2D>();
        // The slow zone sets drag 4 and gravity 0.3 until it is removed, within 108 frames; then
        // drag 0 and gravity 1 return.
        Assert.Equal((4f, 0.3f), (ball.drag, ball.gravityScale));
        Assert.True(Find("TimeZone(Clone)").transform.localScale.x > 1);
        Run("frames 108");
        Assert.Equal(0, Count("TimeZone(Clone)"));
        Assert.Equal((0f, 1f), (ball.drag, ball.gravityScale));
    }

    [Fact]
    public void PickupsAndShotsAreIgnoredAfterGameOver()
    {
        Round("BigBallMode", ("Money", 5));
        // Once the ball is offscreen the round is over, so the coin, the slow-time item and the
        // second tap change nothing.
        Run("frames 250", "tap 270 200", "offscreen MainBall(Clone)", "contact SpawnBall(Clone) Gold(Clone)", "contact SpawnBall(Clone) Time(Clone)", "tap 270 200");
        Assert.Equal(5, PlayerPrefs.GetInt("Money"));
        Assert.Equal((1, 1, 0, 1), (Count("Gold(Clone)"), Count("Time(Clone)"), Count("TimeZone(Clone)"), Count("SpawnBall(Clone)")));
    }

    [Fact]
    public void TheBallAtTheBottomEndsTheRoundAndCountsOneDeath()
    {
        Round("BigBallMode", ("DeathTime", 3));
        Run("contact MainBall(Clone) Bottom");
        Assert.True(BallTrigger.gameOver);
        // DeathTime rises from 3 to 4. After Restart, two trigger calls on one new ball raise it
        // only to 5.
        Assert.Equal((4, 1, 0), (PlayerPrefs.GetInt("DeathTime"), Count("DestroyParticle(Clone)"), Count("MainBall(Clone)")));
        Run("press BtnController Restart");
        GameObject ball = Find("MainBall(Clone)");
        ball.SendMessage("OnTriggerEnter2D", Find("Bottom").GetComponent<Collider2D>());
        ball.SendMessage("OnTriggerEnter2D", Find("Bottom").GetComponent<Collider2D>());
        Assert.Equal(5, PlayerPrefs.GetInt("DeathTime"));
    }

    [Fact]
    public void ANewBestIsSavedAndTheScoreIsPaidAndCountedUp()
    {
        Round("BigBallMode", ("Money", 50), ("BestScoreInBig", 5));
        Run("frames 300", "tap 270 200", "contact SpawnBall(Clone) MainBall(Clone)", "contact SpawnBall(Clone) MainBall(Clone)");
        double time = double.Parse(TextOf("TimeText"));
        Assert.Equal(Math.Round(time, 2), time);
        Run("contact MainBall(Clone) Bottom");
        // The score is twice the time, rounded: 5.03 s gives 10.06, so 10. That is a new best over
        // 5, and it is also added to the 50 coins.
        int score = (int)Math.Round(time * 2);
        Assert.Equal((score, score, 50 + score), (ScoreController.Score, PlayerPrefs.GetInt("BestScoreInBig"), PlayerPrefs.GetInt("Money")));
        Assert.True(Find("Star").activeSelf && Find("Medal").activeSelf);
        Assert.Equal("<color=#FFD00CFF>" + score + "</color>", TextOf("BestScoreText"));
        // The gold text holds 50 for 47 frames, then counts up, reaching 50 + score 111 frames
        // after game over.
        Run("frames 47");
        Assert.Equal("50", TextOf("GoldText"));
        Run("frames 4");
        Assert.InRange(int.Parse(TextOf("GoldText")), 51, 54);
        Run("frames 60");
        Assert.Equal((50 + score).ToString(), TextOf("GoldText"));
        Assert.Equal(-40, Find("CoinIcon").transform.localPosition.x);
    }

    [Fact]
    public void ALowerScoreKeepsEachModesBest()
    {
        // A low score in SmallBallMode leaves both modes' saved bests as they were; no star shows,
        // and the best is drawn in white.
        Round("SmallBallMode", ("BestScoreInSmall", 1000), ("BestScoreInBig", 7));
        Run("frames 60", "tap 270 200", "contact SpawnBall(Clone) MainBall(Clone)", "contact MainBall(Clone) Bottom");
        Assert.Equal((1000, 7), (PlayerPrefs.GetInt("BestScoreInSmall"), PlayerPrefs.GetInt("BestScoreInBig")));
        Assert.False(GameObject.Find("Star"));
        Assert.Equal("<color=#FFFFFFFF>1000</color>", TextOf("BestScoreText"));
    }

    [Fact]
    public void GameOverOpensThePanelThenRestartOrReturn()
    {
        Round();
        // Restart reloads Main with gameOver cleared, the count at 0 and the panel shut; Return
        // then opens Start and clears gameOver too.
        Run("tap 270 200", "contact SpawnBall(Clone) MainBall(Clone)", "contact MainBall(Clone) Bottom", "frames 60");
        Assert.True(Find("GameOverPanel").transform.localScale.x > 0.99f);
        Run("press BtnController Restart");
        Assert.False(BallTrigger.gameOver);
        Assert.Equal(("Main", "0", 0f), (Host.sceneName, TextOf("CountText"), Find("GameOverPanel").transform.localScale.x));
        Assert.True(Find("MainBall(Clone)"));
        Run("contact MainBall(Clone) Bottom", "press BtnController Return");
        Assert.Equal("Start", Host.sceneName);
        Assert.False(BallTrigger.gameOver);
    }
}
