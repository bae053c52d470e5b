/*
 * Checks the data the game loads at start: the first-run defaults, progress read from a saved
 * prefs string, the aspect-ratio band chosen for a screen size, and best scores read only for
 * unlocked locations. Each test calls Fresh with the saved text and an optional screen size, then
 * reads Data and prefs.
 */
using UnityEngine;
using Xunit;
using static GameStart;

public class StartTests
{
    [Fact]
    public void FirstRunFindsTheFirstRunState()
    {
        Fresh();
        Assert.Equal(1, Data.character.level);
        Assert.Equal("low", Data.gameSettings.graphicQuality);
        Assert.Equal(1, Pref("isQualityLow"));
        Assert.Equal(1, Pref("firstTimeInGame"));
        // Locations 1 to 7 cost 2n stars; for example, location 3 costs 6.
        for (int n = 1; n < 8; n++) Assert.Equal(2 * n, Data.levels[n].priceInStars);
        Assert.True(Data.levels[0].unlocked);
        Assert.Equal("9/16", Data.currentDevice.aspectRatio);
        // The default 1536 × 864 screen gives 864 / 1536 = 0.5625, which is 9/16.
        Assert.Equal((1536, 864), (Screen.width, Screen.height));
    }

    [Fact]
    public void SavedProgressIsLoadedAsSaved()
    {
        // The save is newline-separated key=value pairs.
        Fresh("firstTimeInGame=1\ncharacterLevel=4\nexpPoints=3\nunlockTrick2=1\nlevelUnlocked3=1\nbestScoreLevel3=1200\nendlessBestScoreLevel3=900\nquests31=1\nquests00=1\nfallCount=7\n");
        Assert.Equal(4, Data.character.level);
        Assert.Equal(3, Data.character.skillPoints);
        // Only unlockTrick2 is saved, yet trick 0 is also unlocked.
        Assert.Equal(new[] { true, false, true, false, false }, Data.character.trickUnlocked);
        Assert.True(Data.levels[3].unlocked);
        Assert.Equal((1200, 900), (Data.levels[3].bestScore, Data.levels[3].bestScoreEndless));
        Assert.True(Data.quests[3, 1].complete);
        Assert.True(Data.quests[0, 0].complete);
        // Two completed quests give a star count of 2.
        Assert.Equal(2, Data.statistics.starCount);
        Assert.Equal(7, Data.statistics.fallCount);
    }

    [Theory]
    [InlineData(1000, 520, "9/18")]   // 0.52 lies in both 9/16 and 9/18: the later band wins
    [InlineData(1000, 750, "3/4")]
    [InlineData(1000, 625, "10/16")]
    [InlineData(1000, 900, null)]
    public void AspectRatioBands(int width, int height, string ratio)
    {
        Fresh("", width, height);
        // The ratio is height over width; for example, 625 / 1000 = 0.625 gives 10/16, and 0.9
        // falls in no band, giving null.
        Assert.Equal(ratio, Data.currentDevice.aspectRatio);
    }

    [Fact]
    public void BestScoresAreReadOnlyForUnlockedLocations()
    {
        Fresh("bestScoreLevel2=500\nendlessBestScoreLevel2=300\nbestScoreLevel0=80\n");
        // Location 2 is locked, so its saved scores are ignored and it keeps its price of 4 stars.
        Assert.Equal((0, 0), (Data.levels[2].bestScore, Data.levels[2].bestScoreEndless));
        Assert.Equal(4, Data.levels[2].priceInStars);
        Assert.Equal(80, Data.levels[0].bestScore);
    }
}
