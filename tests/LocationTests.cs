/*
 * Plays location 0 and its free and endless variants through GameStart. Each test starts a new
 * process with chosen PlayerPrefs and presses a menu button to enter the level. It then feeds
 * down, up, call and wait commands and checks the hero's body and animator, the score and lives,
 * the saved prefs and which panels exist. Printed UI text such as "livesGameTxt: 2" is searched in
 * the string that Run returns. State lives in statics such as levelManager.currentHeroClass, so
 * the tests rely on GameStart resetting them and on running one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static GameStart;

public class LocationTests
{
    /// <summary>
    /// A short jump with no trick; every test here that uses it counts it as a fall that costs a
    /// life.
    /// </summary>
    static readonly string[] noFlip = { "down jumpMainBut", "wait 0.1", "up jumpMainBut", "wait 5" };

    /// <summary>
    /// Reads the start point back from the hero's start x in floored steps of 30 units, so an x of
    /// 65 gives 2.
    /// </summary>
    static int StartPoint() { return Mathf.FloorToInt(levelManager.currentHeroClass.startPositionHero.x / 30); }

    [Fact]
    public void TrickButtonsCycleThroughUnlockedTricksSkippingTheOtherOne()
    {
        Enter(Returning + "unlockTrick2=1\nunlockTrick4=1\n");
        string Two() { Run("call levelManager.setTwoTrick"); return levelManager.currentHeroClass.twoTrick; }
        string First() { Run("call levelManager.setFirstTrick"); return levelManager.currentHeroClass.firstTrick; }
        Assert.Equal(new[] { "open", "twist", "none" }, new[] { Two(), Two(), Two() });
        Assert.Equal(new[] { "open", "twist", "basicGroup" }, new[] { First(), First(), First() });
        // Two presses move the second slot from none through open to twist, so the first slot's
        // next cycle skips twist and goes open, then basicGroup.
        Two(); Two();
        Assert.Equal(new[] { "open", "basicGroup" }, new[] { First(), First() });
    }

    [Fact]
    public void WithEveryOtherTrickLockedTheFirstTrickStays()
    {
        levelManager level = Enter();
        // With no extra trick unlocked, both buttons keep their defaults: basicGroup shows sprite
        // 1 and none shows sprite 0.
        Run("call levelManager.setFirstTrick");
        Assert.Equal("basicGroup", levelManager.currentHeroClass.firstTrick);
        Assert.Same(level.trickSprite[1], level.swapFirstRend.sprite);
        Run("call levelManager.setTwoTrick");
        Assert.Equal("none", levelManager.currentHeroClass.twoTrick);
        Assert.Same(level.trickSprite[0], level.swapTwoRend.sprite);
    }

    [Fact]
    public void SwappingTheAngleAndTheFlipSideRespawnsTheHeroTurned()
    {
        Enter();
        gameManager before = levelManager.currentHeroClass;
        // Swapping the angle respawns the hero. The old one compares equal to null, and the new
        // one faces 180 degrees about y, checked to one decimal.
        Run("call levelManager.swapAngleHero", "wait 0.1");
        Assert.True(before == null);
        Assert.Equal(180, levelManager.currentHeroClass.transform.eulerAngles.y, 1);
        // The flip side survives the next respawn, and a second angle swap turns the hero back to
        // 0.
        Run("call levelManager.swapFrontBack", "wait 0.1");
        Assert.True(levelManager.currentHeroClass.isFrontFlip);
        Run("call levelManager.swapAngleHero", "wait 0.1");
        Assert.Equal(0, levelManager.currentHeroClass.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void FreeModeMovesBetweenStartPointsWrapping()
    {
        Enter(Returning, "goFreeMode");
        Assert.True(Find("nextBut") != null && Find("backBut") != null);
        // From point 0, going back wraps to point 2, and two steps forward go 2, 0, 1. So the
        // location has three points, and point 1 is the bar.
        Run("call levelManager.continuePos false", "wait 0.1");
        Assert.Equal(2, StartPoint());
        Run("call levelManager.continuePos true", "wait 0.1", "call levelManager.continuePos true", "wait 0.1");
        Assert.Equal(1, StartPoint());
        Assert.True(levelManager.currentHeroClass.isHandBur);
    }

    [Fact]
    public void AJumpFromTheLedgeLaunchesWithTheSavedPower()
    {
        // Power level 3 is expected to launch at 75 divided by the hero's mass, rounded to whole
        // units. The body is no longer kinematic 0.12 s after release.
        Enter(Returning + "powerJump=3\n");
        Run("down jumpMainBut", "wait 0.1", "up jumpMainBut", "wait 0.12");
        Rigidbody body = levelManager.currentHeroClass.rigidbodyTaz;
        Assert.False(body.isKinematic);
        Assert.Equal(75 / Scenes.heroMass, body.velocity.magnitude, 0);
    }

    [Fact]
    public void HeldTooLongOnTheLedgeTheHeroFalls()
    {
        Enter();
        // Holding for 1.5 s is still allowed, but by 2 s a life is gone, so the hold limit lies
        // between the two.
        Run("down jumpMainBut", "wait 1.5");
        Assert.False(levelManager.currentHeroClass.fail);
        Assert.Contains("livesGameTxt: 2", Run("wait 0.5"));
        Assert.True(levelManager.currentHeroClass.fail);
    }

    [Fact]
    public void OnTheBarTheHeroSwingsWhileHeldAndFliesOnRelease()
    {
        Enter();
        Run("call levelManager.continuePos true", "wait 0.1");
        gameManager hero = levelManager.currentHeroClass;
        Vector3 start = hero.tazHero.position;
        Run("down jumpMainBut", "wait 0.5");
        Assert.NotEqual(start, hero.tazHero.position);
        // Either the rotateBar flag or a positive z angle is accepted as proof of the swing.
        Assert.True(hero.heroAnimator.GetBool("rotateBar") || hero.transform.eulerAngles.z > 0);
        Assert.True(hero.rigidbodyTaz.isKinematic);
        Run("up jumpMainBut");
        // Release is checked with no wait: speed 70 and spin 15 about z, each divided by the mass.
        Assert.Equal(70 / Scenes.heroMass, hero.rigidbodyTaz.velocity.magnitude, 1);
        Assert.Equal(15 / Scenes.heroMass, hero.rigidbodyTaz.angularVelocity.z, 2);
    }

    [Fact]
    public void AFrontFlipOffTheBarGetsItsSpinEightStepsLater()
    {
        Enter();
        Run("call levelManager.continuePos true", "wait 0.1", "call levelManager.swapFrontBack", "wait 0.1");
        gameManager hero = levelManager.currentHeroClass;
        Run("down jumpMainBut", "wait 0.5", "up jumpMainBut");
        // Right at release a front flip has no spin yet. 0.2 s later it turns at -6 over the mass,
        // opposite in sign to the back flip's +15.
        Assert.Equal(0, hero.rigidbodyTaz.angularVelocity.z);
        Run("wait 0.2");
        Assert.Equal(-6 / Scenes.heroMass, hero.rigidbodyTaz.angularVelocity.z, 1);
    }

    [Fact]
    public void ATrickPressedBeforeLaunchStartsOnceAirborneAtTheSavedSpeed()
    {
        Enter(Returning + "speedRotate=3\n");
        gameManager hero = levelManager.currentHeroClass;
        // The trick is pressed in the same step as the release, so currentFlip reads 50 while it
        // waits. 0.3 s later it is 0 and basicGroup spins at -8.5 with speed level 3.
        Run("down jumpMainBut", "wait 0.1", "up jumpMainBut", "down firstFlipMainBut");
        Assert.Equal(50, hero.currentFlip);
        Run("wait 0.3");
        Assert.Equal((0, true), (hero.currentFlip, hero.heroAnimator.GetBool("basicGroup")));
        Assert.Equal(-8.5f, hero.rigidbodyTaz.angularVelocity.z, 1);
        // Letting go of the trick keeps 35 percent of the spin, -8.5 × 0.35 ≈ -2.98, and sets the
        // out flag.
        Run("up firstFlipMainBut");
        Assert.Equal(-8.5f * 0.35f, hero.rigidbodyTaz.angularVelocity.z, 1);
        Assert.True(hero.heroAnimator.GetBool("out"));
    }

    [Fact]
    public void ATwistTurnsInHalfTurnsThenRunsTheTrickPressedDuringIt()
    {
        Enter(Returning + "unlockTrick4=1\n");
        // With trick 4 unlocked, one press of each slot puts the twist in the first slot.
        Run("call levelManager.setFirstTrick", "call levelManager.setTwoTrick");
        gameManager hero = levelManager.currentHeroClass;
        Run("down jumpMainBut", "wait 0.1", "up jumpMainBut", "wait 0.3", "down firstFlipMainBut");
        Assert.True(hero.heroAnimator.GetBool("twist"));
        // A trick pressed during the twist waits with currentFlip at 50. Within 0.4 s the twist
        // ends, the mark clears to 0 and basicGroup runs.
        Run("wait 0.2", "up firstFlipMainBut", "down twoFlipMainBut");
        Assert.Equal(50, hero.currentFlip);
        Run("wait 0.4");
        Assert.Equal(0, hero.currentFlip);
        Assert.True(hero.heroAnimator.GetBool("basicGroup"));
        Assert.False(hero.heroAnimator.GetBool("twist"));
    }

    [Fact]
    public void ALandingScoresAndMovesToTheNextStartPoint()
    {
        levelManager level = Enter();
        // The last wait 4 of landing[0] is replaced by 1.5 s, so the printed score is caught
        // before the move to the next point.
        string landed = Run(landing[0].Take(7).Concat(new[] { "wait 1.5" }).ToArray());
        Assert.Matches(@"currentScoreGameTxt: \+\d+ points", landed);
        // Height 10.5 gives 210, a flip 300, the group bonus 150 to 174, the landing up to 150.
        Assert.InRange(level.score, 660, 834);
        Assert.Equal(level.score.ToString(), level.scoreGameTxt.text);
        Assert.Equal(1, level.flipCount);
        Run("wait 2");
        Assert.Equal(1, StartPoint());
    }

    [Fact]
    public void ADoubleFlipIsShownCountedAndSaved()
    {
        Enter();
        // Holding the trick for 2 s gives two flips, shown as Double Flip and saved in
        // doubleFlipCount.
        string landed = Run("down jumpMainBut", "wait 0.1", "up jumpMainBut", "wait 0.05", "down firstFlipMainBut", "wait 2", "up firstFlipMainBut");
        Assert.Contains("flipCountGameTxt: Double Flip", landed);
        Assert.Equal(1, Pref("doubleFlipCount"));
    }

    [Fact]
    public void ABarLandingIsCountedAndSaved()
    {
        Enter();
        Run("call levelManager.continuePos true", "wait 0.1");
        // landing[1], with its longer hold, is the jump for the bar point. It saves
        // horizontalBarSucces and moves on to point 2.
        Run(landing[1]);
        Assert.Equal(1, Pref("horizontalBarSucces"));
        Assert.Equal(2, StartPoint());
    }

    [Fact]
    public void ALandingOutsideTheMarkersIsAFall()
    {
        levelManager level = Enter();
        // The maxSucDot0 marker is placed 0.5 past the platform's minimum, so the landing[0] jump
        // lands outside the markers. The score stays 0, tryCount reads 3, the fall is saved and
        // the hero stays at point 0.
        Find("maxSucDot0").transform.position = new Vector3(Scenes.MarkerMin(0) + 0.5f, Scenes.PlatformTop(0), 0);
        Run(landing[0]);
        Assert.Equal((0, 3, 1), (level.score, (int)level.tryCount, Pref("fallCount")));
        Assert.Equal(0, StartPoint());
    }

    [Fact]
    public void EndlessModeMovesToARandomStartPointAndNeverFinishes()
    {
        levelManager level = Enter(Returning + "quests00=1\n", "goEndlessMode");
        Run(landing[0]);
        Assert.True(level.score > 0);
        Assert.InRange(StartPoint(), 0, 2);
        Assert.False(Find("levelPanel") != null || Find("sucPanel") != null);
    }

    [Fact]
    public void FallsCostLivesUntilTheFailPanel()
    {
        levelManager level = Enter();
        // Only the first three steps of noFlip are kept, followed by 2.5 s. This catches the life
        // text while a ragdoll part is active; the next 3 s save the fall.
        Assert.Contains("livesGameTxt: 2", Run(noFlip.Take(3).Concat(new[] { "wait 2.5" }).ToArray()));
        Assert.True(levelManager.currentHeroClass.transformPartRagdoll[0].gameObject.activeSelf);
        Run("wait 3");
        Assert.Equal(1, Pref("fallCount"));
        Assert.Contains("livesGameTxt: 1", Run(noFlip));
        Assert.Contains("livesGameTxt: 0", Run(noFlip));
        // Lives go from 3 to 0 over three falls. The fourth fall shows fallPanel and hides
        // gamePanel (printed with + and -), blurs the camera and brings the saved count to 4.
        string last = Run(noFlip);
        Assert.Contains("+fallPanel", last);
        Assert.Contains("-gamePanel", last);
        Assert.True(Find("Main Camera").GetComponent<Blur>().enabled);
        Assert.Equal(4, Pref("fallCount"));
    }

    [Fact]
    public void EndlessModeEndsWithItsResultAndBestScore()
    {
        levelManager level = Enter(Returning + "quests00=1\n", "goEndlessMode");
        Run(landing[0]);
        int score = level.score;
        // After one landing, four falls end the run (three lives plus the last fall). The best
        // endless score saved equals the score from that landing.
        for (int i = 0; i < 4; i++) Run(noFlip);
        Assert.Equal("Endless level completed", level.sucText.text);
        Assert.True(Find("sucPanel") != null);
        Assert.Equal(score, Pref("endlessBestScoreLevel0"));
        Assert.Equal(score, Data.levels[0].bestScoreEndless);
    }

    [Theory]
    [InlineData("goFreeMode")]
    [InlineData("replayTutorial")]
    public void FreeModeAndTheTutorialLoseNoLife(string mode)
    {
        levelManager level = Enter(Returning + "quests00=1\n", mode);
        // The tutorial is played with long holds, and free mode with one noFlip. Either way the
        // fall is saved but tryCount stays at 3.
        if (mode == "replayTutorial") Run("down jumpMainBut", "wait 2", "up jumpMainBut", "wait 1.5", "down firstFlipMainBut", "up firstFlipMainBut", "wait 5");
        else Run(noFlip);
        Assert.Equal(3, level.tryCount);
        Assert.Equal(1, Pref("fallCount"));
    }

    /// <summary>
    /// Runs the three landing sequences in order, each landing and moving on to the next point (0,
    /// 1, 2), so the third ends the level.
    /// </summary>
    static levelManager FinishLevel(string prefs = "")
    {
        levelManager level = Enter(Returning + prefs);
        foreach (string[] jump in landing) Run(jump);
        return level;
    }

    [Fact]
    public void TheLastLandingEndsTheLevel()
    {
        // Starting at 100 experience, a finish adds 250 to 349 (see the theory below). That gives
        // 350 to 449, which crosses 250 once: level 2 with 100 to 199 left.
        levelManager level = FinishLevel("characterExpPoints=100\n");
        Assert.True(Find("Main Camera").GetComponent<Blur>().enabled);
        Assert.True(Find("levelPanel") != null && Find("gamePanel") == null);
        Assert.Equal(level.score, Pref("bestScoreLevel0"));
        Assert.Equal(2, Data.character.level);
        Assert.InRange(Data.character.expPoints, 100, 199);
        // Quest 0 (pass) and quest 2 (no fall) are met. Quest 1, two double flips, is not, since
        // each landing makes one flip.
        Assert.Equal((1, 1), (Pref("quests00"), Pref("quests02")));
        Assert.Equal(-1, Pref("quests01"));
        // Polls in 0.1 s steps, up to 6 s, until star 0 grows past scale 1. Star 1 stays unscaled
        // because its quest failed.
        for (int i = 0; i < 60 && level.starQuest[0].transform.localScale.x <= 1; i++) Run("wait 0.1");
        Assert.True(level.starQuest[0].transform.localScale.x > 1);
        Assert.Equal(("Level 2", false), (level.textLevel.text, level.starQuest[1].transform.localScale.x > 1));
        Assert.True(Find("levelPanel") != null);
        Run("wait 6");
        Assert.True(Find("sucPanel") != null && Find("levelPanel") == null);
        Assert.Equal("Best Score: " + level.score, level.bestScoreSuc.text);
    }

    [Theory]
    [InlineData(240, 2, 2)]   // past 250: level 2 with two skill points
    [InlineData(600, 2, 2)]   // past 500 too, but one level-up a finish
    public void FinishingALevelLevelsUpOnce(int exp, int level, int skillPoints)
    {
        FinishLevel("characterExpPoints=" + exp + "\n");
        Assert.Equal((level, skillPoints), (Data.character.level, Data.character.skillPoints));
        // A finish adds 250 to 349 and a level-up removes 250. So 600 ends between 600 and 699,
        // although 850 to 949 is past 500. Pref expPoints is compared with skillPoints, so that
        // key holds skill points.
        Assert.InRange(Data.character.expPoints, exp + 250 - 250, exp + 349 - 250);
        Assert.Equal((level, skillPoints), (Pref("characterLevel"), Pref("expPoints")));
    }

    [Theory]
    [InlineData(1, 0, true)]
    [InlineData(1, 1, false)]
    [InlineData(2, 100, true)]
    [InlineData(2, 100000, false)]
    [InlineData(3, 0, true)]
    [InlineData(3, 1, false)]
    public void QuestsAreCheckedAtLevelEnd(int type, int end, bool complete)
    {
        // Each row rewrites quest [0,1]'s type and target before the three landings. For each type
        // the smaller target is met and the larger is not.
        Enter();
        Data.quests[0, 1].questType = type;
        Data.quests[0, 1].questEnd = end;
        foreach (string[] jump in landing) Run(jump);
        Assert.Equal(complete, Data.quests[0, 1].complete);
    }

    [Fact]
    public void NoFallQuestNeedsAllThreeLives()
    {
        Enter();
        // One fall before the three landings: the level still passes (quest 0), but the no-fall
        // quest 2 is lost.
        Run(noFlip);
        foreach (string[] jump in landing) Run(jump);
        Assert.True(Data.quests[0, 0].complete);
        Assert.False(Data.quests[0, 2].complete);
    }

    [Fact]
    public void RetryRestartsAndHomeShowsTheNewBestScore()
    {
        levelManager level = FinishLevel();
        int best = level.score;
        // Retry after the success panel resets the score, tries, their texts, the blur and the
        // start point. Home returns to scene 0 and prints the new best, and the pass quest stays
        // complete.
        Run("wait 6", "call levelManager.retryLevel", "wait 0.1");
        Assert.Equal((0, 3, "0", "3"), (level.score, (int)level.tryCount, level.scoreGameTxt.text, level.livesGameTxt.text));
        Assert.False(Find("Main Camera").GetComponent<Blur>().enabled);
        Assert.Equal(0, StartPoint());
        string home = Run("call levelManager.home", "wait 1");
        Assert.Contains("scene 0 (menu) loaded", home);
        Assert.Contains("levelBestScore: " + best, home);
        Assert.True(Data.quests[0, 0].complete);
    }
}
