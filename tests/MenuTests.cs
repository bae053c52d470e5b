/*
 * Checks the menu scene: the banners on the first starts, what is sent to the social platform, and
 * browsing and unlocking locations. It also covers page sliding, settings, skill points, tricks,
 * skins and store links. Each test starts a process through GameStart with chosen PlayerPrefs and
 * judges by the printed output, the saved prefs and the game's data object. Restart keeps the
 * prefs file, so a later start sees what an earlier one saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameStart;

public class MenuTests
{
    /// <summary>
    /// An object that Find returns by name counts as shown.
    /// </summary>
    static bool Shown(string name) { return Find(name) != null; }

    [Fact]
    public void FirstStartShowsTheSequelBannerThenTheFlipRangeBannerThenNone()
    {
        // With no prefs, sign-in and the app name are printed at once. After 5 s the sequel banner
        // appears and its flag is saved.
        string start = Fresh();
        Assert.Contains("signed in", start);
        Assert.Contains("nameApp: Flip and land", start);
        string faded = Run("wait 5");
        Assert.Contains("+moreGameBanner", faded);
        Assert.True(Shown("pkflight2banner") && !Shown("fliprangeBanner"));
        Assert.Equal(1, Pref("moreGameBannerShowed"));

        // The second start, with that flag saved, shows the flip-range banner instead. The third,
        // with both flags saved, shows none.
        Restart();
        Run("wait 5");
        Assert.True(Shown("fliprangeBanner") && !Shown("pkflight2banner"));
        Assert.Equal(1, Pref("flipRangeOfferShowed"));

        Restart();
        Assert.DoesNotContain("moreGameBanner", Run("wait 5"));
    }

    [Fact]
    public void BackFromALocationTheFlipRangeBannerShows()
    {
        Fresh("isTutorial2=1\n");
        // With the tutorial done but no banner flag saved, a trip to location 0 and home lands on
        // scene 0 with the flip-range banner shown.
        Run("wait 5", "call menuManager.goRateMode", "wait 1", "call levelManager.home", "wait 2");
        Assert.Equal(0, Engine.sceneIndex);
        Assert.True(Shown("fliprangeBanner"));
    }

    [Fact]
    public void ClosingTheSequelBannerChainsToTheFlipRangeBanner()
    {
        Fresh();
        // Closing the sequel banner brings up the flip-range banner in its place, and closing that
        // hides the banner holder.
        Run("wait 5", "call menuManager.dontShowBannerAgain");
        Assert.True(Shown("fliprangeBanner") && !Shown("pkflight2banner"));
        Run("call menuManager.dontShowBannerAgain");
        Assert.False(Shown("moreGameBanner"));
    }

    [Fact]
    public void AchievementsForMetThresholdsAreReportedOnceTheirFlagIsSaved()
    {
        // Level 10, 100 falls and best scores of 100 and 200 are set. This reports a total of 300
        // and the level 5, level 10 and 100-falls achievements, but not level 15 or the trick
        // ones.
        string start = Fresh(Returning + "characterLevel=10\nfallCount=100\nbestScoreLevel0=100\nlevelUnlocked1=1\nbestScoreLevel1=200\n");
        Assert.Contains("score reported: 300 to", start);
        foreach (string met in new[] { "LEVEL_5", "LEVEL_10", "FALLS_100" }) Assert.Contains("achievement reported: ACHIEVEMENT_ID_" + met, start);
        foreach (string unmet in new[] { "LEVEL_15", "ALL_TRICKS", "TRIPLE_FLIP_10" }) Assert.DoesNotContain(unmet, start);
        Assert.Equal(1, Pref("ACHIEVEMENT_ID_LEVEL_10"));
        // The flags of the reported achievements are saved, so the next start reports none again.
        Assert.DoesNotContain("achievement reported", Restart());
    }

    [Fact]
    public void BrowsingLocationsUnlocksWithEnoughStars()
    {
        // Quests 00 and 01 give two stars. That unlocks location 2 and saves it, but location 3
        // shows 2/4 and stays locked.
        Fresh(Returning + "quests00=1\nquests01=1\n");
        Assert.False(Shown("backBut"));
        string next = Run("call menuManager.nextLoc");
        Assert.Contains("levelName: Loc.2", next);
        Assert.True(Data.levels[1].unlocked);
        Assert.Equal(1, Pref("levelUnlocked1"));
        string locked = Run("call menuManager.nextLoc");
        Assert.Contains("lockedTxt: 2/4", locked);
        Assert.Contains("+lockedObject", locked);
        Assert.False(Data.levels[2].unlocked);
        // The quest panel opens only for an unlocked location, and a second press closes it.
        Run("call menuManager.questPanelOn");
        Assert.False(Shown("questPanel"));
        Run("call menuManager.backLoc", "call menuManager.questPanelOn");
        Assert.True(Shown("questPanel"));
        Run("call menuManager.questPanelOn");
        Assert.False(Shown("questPanel"));
        // Six more presses run past the end. The menu is expected to rest on Loc.8 with the next
        // button gone.
        for (int i = 1; i < 7; i++) Run("call menuManager.nextLoc");
        Assert.False(Shown("nextBut"));
        Assert.Equal("Loc.8", Get<menuManager>().levelName.text);
    }

    [Fact]
    public void TheFirstLocationShowsItsQuestsAndBestScores()
    {
        string start = Fresh(Returning + "quests00=1\nbestScoreLevel0=1500\nendlessBestScoreLevel0=700\n");
        Assert.Contains("levelBestScore: 1500", start);
        Assert.Contains("levelEndlessBestScore: 700", start);
        menuManager menu = Get<menuManager>();
        Assert.Equal(new[] { "Pass the level", "Complete 2 double flips", "Pass the level without falling" }, menu.txtQuest.Select(t => t.text));
        // The star of the first quest, met through quests00, is orange.
        Assert.Equal(new Color(1, 0.43f, 0, 1), menu.starLevel[0].color);
        Assert.True(Shown("freeModeBut") && Shown("endlessModeBut"));
    }

    [Theory]
    [InlineData("goRateMode", false, false)]
    [InlineData("goFreeMode", true, false)]
    [InlineData("goEndlessMode", false, true)]
    public void StartingALocationLoadsItsSceneInTheMode(string button, bool free, bool endless)
    {
        // Location 2 loads scene 2 with the mode flags set by the button pressed, and not in
        // tutorial mode.
        Fresh(Returning + "quests00=1\nquests01=1\n");
        Run("call menuManager.nextLoc", "call menuManager." + button);
        Assert.Equal(2, Engine.sceneIndex);
        Assert.Equal((free, endless), (levelManager.isFreeMode, levelManager.isEndless));
        Assert.False(Get<levelManager>().inTutorial);
    }

    [Fact]
    public void ReplayTutorialLoadsTheFirstLocationInTutorialMode()
    {
        Fresh(Returning);
        // The tutorial loads scene 1 as location 0 even with another location selected.
        Run("call menuManager.nextLoc", "call menuManager.replayTutorial");
        Assert.Equal(1, Engine.sceneIndex);
        Assert.Equal(0, levelManager.currentLevel);
        Assert.True(Get<levelManager>().inTutorial);
    }

    [Fact]
    public void ChangingPageSlidesTheNewPageInAndDimsItsTab()
    {
        Fresh(Returning);
        menuManager menu = Get<menuManager>();
        // Page 2 starts 1200 to the right, and the old page stays until the slide ends. After 1 s
        // page 2 is at 0 and page 1 at -1200, hidden.
        Run("call menuManager.changePage 2");
        Assert.True(Shown("gamePage") && Shown("skillsPage"));
        Assert.Equal(1200, menu.pages[2].anchoredPosition.x, 0);
        Run("wait 1");
        Assert.False(Shown("gamePage"));
        Assert.Equal((0f, -1200f), (menu.pages[2].anchoredPosition.x, menu.pages[1].anchoredPosition.x));
        // The current tab's icon dims to alpha 0.3 and stops taking clicks, while the other tabs
        // stay at 1.
        Assert.Equal(0.3f, menu.pageButtons[2].transform.GetChild(0).GetComponent<Image>().color.a);
        Assert.Equal(1f, menu.pageButtons[1].transform.GetChild(0).GetComponent<Image>().color.a);
        Assert.False(menu.pageButtons[2].raycastTarget);
        // Going back to the lower page 0 sends page 2 back out to +1200.
        Run("call menuManager.changePage 0", "wait 1");
        Assert.Equal(0, menu.pages[0].anchoredPosition.x);
        Assert.Equal(1200, menu.pages[2].anchoredPosition.x);
    }

    [Fact]
    public void SettingsAreSwitchedAndSaved()
    {
        Fresh(Returning);
        // Mute silences both sources. Quality toggles from Low to High and back, and battery
        // saving caps the frame rate at 30. Low quality turns the level light's shadows off, and
        // after Restart the saved settings apply again.
        Assert.Contains("audioButTxt: Off", Run("call menuManager.changePage 0", "call menuManager.audioMute"));
        Assert.True(Find("audioEffects").GetComponent<AudioSource>().mute && Find("musicSource").GetComponent<AudioSource>().mute);
        Assert.Equal(1, Pref("isMute"));
        Assert.Contains("qualityButText: High", Run("call menuManager.qualitySwap"));
        Assert.Equal(0, Pref("isQualityLow"));
        Assert.Contains("baterrySavingModeTxt: On", Run("call menuManager.changeBatterySavingMode"));
        Assert.Equal((30, 1), (Application.targetFrameRate, Pref("batterySavingMode")));
        Assert.Contains("open URL: http://studio.example/privacypolicy", Run("call menuManager.showPrivacyPolicy"));
        Assert.Contains("qualityButText: Low", Run("call menuManager.qualitySwap"));
        Run("call menuManager.goRateMode");
        Assert.Equal(LightShadows.None, Find("Directional Light").GetComponent<Light>().shadows);
        Assert.Equal(30, Application.targetFrameRate);
        Restart();
        Assert.True(Data.gameSettings.audioMute && Data.gameSettings.batterySavingMode);
        Assert.True(Find("audioEffects").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void HighQualityKeepsTheShadows()
    {
        Fresh(Returning);
        // One quality swap from the saved low setting gives high, and the level keeps soft
        // shadows.
        Run("call menuManager.qualitySwap", "call menuManager.goRateMode");
        Assert.Equal(LightShadows.Soft, Find("Directional Light").GetComponent<Light>().shadows);
    }

    [Fact]
    public void SkillPointsAreSpentOnlyWhenRaisingTheMaximum()
    {
        Fresh(Returning + "expPoints=2\n");
        menuManager menu = Get<menuManager>();
        // The saved expPoints key gives 2 skill points. Raising power past its maximum spends one
        // and lifts both the maximum and the value to 2.
        Run("call menuManager.changePage 2", "call menuManager.jumpPowerChange plus");
        Assert.Equal((1, 2, 2), (Data.character.skillPoints, Data.character.powerJumpMax, Data.character.powerJump));
        // Lowering and raising again stays within the maximum, so no point is spent.
        Run("call menuManager.jumpPowerChange minus", "call menuManager.jumpPowerChange plus");
        Assert.Equal((1, 2, 2), (Data.character.skillPoints, Data.character.powerJumpMax, Data.character.powerJump));
        // Raising speed spends the last point. With none left, a further plus changes nothing and
        // is disabled, while minus stays usable.
        Assert.Contains("expPointsTxt: Experience points: 0", Run("call menuManager.speedRotateChange plus"));
        Assert.Equal((2, 2, 0), (Data.character.rotateSpeedMax, Data.character.rotateSpeed, Data.character.skillPoints));
        Assert.Equal((2, 2, 2, 0), (Pref("maxPowerJump"), Pref("powerJump"), Pref("speedRotate"), Pref("expPoints")));
        Run("call menuManager.speedRotateChange plus");
        Assert.Equal(2, Data.character.rotateSpeed);
        Assert.False(menu.plusSpeed.interactable);
        Assert.True(menu.minosSpeed.interactable);
        // Jump bar elements within the value are blue; those past it are grey and translucent.
        Assert.Equal(new Color(0.275f, 0.45f, 0.58f, 1f), menu.elementCharJump[1].color);
        Assert.Equal(new Color(0.58f, 0.58f, 0.58f, 0.4f), menu.elementCharJump[2].color);
    }

    [Fact]
    public void LearningATrickCostsItsNumberInPoints()
    {
        Fresh(Returning + "expPoints=2\n");
        string page = Run("call menuManager.changePage 2");
        Assert.Contains("txtPanel1: Learn", page);
        Assert.Contains("txtPanel2: 2/3", page);
        // Trick 3 is refused with 2 points. Trick 2 takes both points, is saved and hides its lock
        // panel, which leaves nothing for trick 1.
        Run("call menuManager.learnTrick 3");
        Assert.False(Data.character.trickUnlocked[3]);
        Run("call menuManager.learnTrick 2");
        Assert.Equal((0, true, 1), (Data.character.skillPoints, Data.character.trickUnlocked[2], Pref("unlockTrick2")));
        Assert.False(Shown("unlockPanel1"));
        Run("call menuManager.learnTrick 1");
        Assert.False(Data.character.trickUnlocked[1]);
    }

    [Fact]
    public void SelectingASkinSavesItAndTheLocationLoadsItsPrefab()
    {
        // At character level 4, skin 6 shows its level 9 requirement and takes no clicks.
        // Selecting skin 3 saves it, and the next level spawns a hero3 prefab.
        Fresh(Returning + "characterLevel=4\n");
        string page = Run("call menuManager.changePage 3");
        Assert.Contains("selectHeroTxt0: Selected", page);
        Assert.Contains("selectHeroTxt3: Select", page);
        Assert.Contains("selectHeroTxt6: Level 9", page);
        Assert.False(Get<menuManager>().heroSelectBut[6].raycastTarget);
        Assert.Contains("selectHeroTxt3: Selected", Run("call menuManager.selectHero 3"));
        Assert.Equal(3, Pref("currentHero"));
        Run("call menuManager.goRateMode", "wait 0.1");
        Assert.StartsWith("hero3", levelManager.currentHeroClass.name);
    }

    [Fact]
    public void LeaderboardAndStoreButtons()
    {
        Fresh(Returning + "bestScoreLevel0=640\n");
        // The leaderboard output includes the best score 640, and the two store buttons open
        // different store pages.
        string board = Run("call menuManager.showLeaderboardMenu");
        Assert.Contains("leaderboard shown:", board);
        Assert.Contains(": 640", board);
        string game = Run("call menuManager.downloadNewGame"), flipRange = Run("call menuManager.downloadFlipRange");
        Assert.StartsWith("open URL: https://play.google.com/store/apps/details?id=", game);
        Assert.StartsWith("open URL: https://play.google.com/store/apps/details?id=", flipRange);
        Assert.NotEqual(game, flipRange);
    }
}
