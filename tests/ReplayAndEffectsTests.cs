/*
 * Drives the running game through the helpers imported from GameStart to check flip replay, the
 * jump tutorial, screenshots, camera distortion effects, audio and touch buttons. Each test first
 * enters a game state, then advances time either with Run's wait commands or with Steps, which
 * stays on the fixed physics step so frame counts are exact. Assertions read the text that Run
 * returns, live components and saved prefs. Tests that pause the game rely on Steps setting the
 * time scale back to 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static GameStart;

public class ReplayAndEffectsTests
{
    /// <summary>Exactly one physics step a frame.</summary>
    static void Steps(int count)
    {
        // The code under test can leave the time scale at 0, as the tutorial does, so it is reset
        // before stepping.
        Time.timeScale = 1;
        // Every call passes Engine.fixedDeltaTime, so count is the number of fixed frames; for
        // example, Steps(40) records 40 frames.
        for (int i = 0; i < count; i++) Engine.Step(Engine.fixedDeltaTime);
    }

    [Fact]
    public void TheLastFlipIsReplayedOnTheRespawnedHero()
    {
        Enter();
        Run(landing[0]);
        gameManager hero = levelManager.currentHeroClass;
        Vector3 standing = hero.tazHero.position;
        // The returned text must list gamePanel and replayBut with a leading minus; when the
        // replay ends they come back with a plus.
        string hidden = Run("call levelManager.replay");
        Assert.Contains("-gamePanel", hidden);
        Assert.Contains("-replayBut", hidden);
        Assert.True(levelManager.isReplay && flipRecorder.instance.isShow);
        Run("wait 0.5");
        Assert.True(hero.tazHero.position.y > standing.y);
        Assert.Equal("effect3", Find("audioEffects").GetComponent<AudioSource>().clip.name);
        Run("wait 1.6");
        Assert.Equal("effect1", Find("audioEffects").GetComponent<AudioSource>().clip.name);
        string back = Run("wait 4");
        Assert.Contains("+gamePanel", back);
        Assert.Contains("+touchScreen", back);
        Assert.False(levelManager.isReplay);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // checks that the replayed hero object is gone.
        Assert.True(hero == null);
    }

    [Fact]
    public void AReplayEndsAtTheRecordedFrameCount()
    {
        Enter();
        gameManager hero = levelManager.currentHeroClass;
        flipRecorder.instance.record(hero.transformPart);
        Steps(40);
        flipRecorder.instance.stopRecording();
        flipRecorder.instance.showRecordedFlip(hero.transformPart);
        // 40 frames were recorded, so the replay is still showing after 39 steps and stops on the
        // 40th.
        Steps(39);
        Assert.True(flipRecorder.instance.isShow);
        Steps(1);
        Assert.False(flipRecorder.instance.isShow);
        Assert.True(hero == null);
    }

    [Fact]
    public void AtMostTenRecordedSoundsAreReplayed()
    {
        Enter();
        gameManager hero = levelManager.currentHeroClass;
        flipRecorder.instance.record(hero.transformPart);
        // i % 2 alternates ids 1 and 2, so each recorded sound differs from the one before and
        // every replayed sound shows up as a clip change; 12 are recorded.
        for (int i = 0; i < 12; i++) { flipRecorder.instance.recordAudioEffect(1 + i % 2); Steps(1); }
        Steps(5);
        flipRecorder.instance.showRecordedFlip(hero.transformPart);
        AudioSource sound = Find("audioEffects").GetComponent<AudioSource>();
        int played = 0;
        AudioClip last = sound.clip;
        // The loop runs 16 steps, more than the 12 frames that carry sounds, so any sound beyond
        // the tenth would have had time to play.
        for (int i = 0; i < 16; i++)
        {
            Steps(1);
            if (sound.clip != last) { played++; last = sound.clip; }
        }
        Assert.Equal(10, played);
    }

    [Fact]
    public void OnTheBarOnlyTheLastThirtyToSixtyFramesOfTheSwingAreKept()
    {
        Enter();
        Run("call levelManager.continuePos true", "wait 0.1");
        gameManager hero = levelManager.currentHeroClass;
        Run("down jumpMainBut");
        // The button is held for 100 fixed frames before release; the existing comment below
        // traces how these become 43 replay frames.
        Steps(100);
        Run("up jumpMainBut");
        Steps(3);
        flipRecorder.instance.stopRecording();
        flipRecorder.instance.showRecordedFlip(hero.transformPart);
        int steps = 0;
        while (flipRecorder.instance.isShow) { Steps(1); steps++; }
        // Of 100 swing frames 40 are kept (twice 30 dropped), then the 3 after the release.
        Assert.Equal(43, steps);
    }

    [Fact]
    public void TheTutorialWalksThroughItsStepsAndIsSavedAsDone()
    {
        Fresh();
        // With no saved data, rate mode opens on the first tutorial hint and sets the isTutorial2
        // pref to 1.
        string start = Run("wait 5", "call menuManager.goRateMode");
        Assert.Contains("helpText: Press and hold", start);
        Assert.Equal(1, Pref("isTutorial2"));
        jumpHelper helper = Get<jumpHelper>();
        Assert.Contains("helpText: Release to jump", Run("down jumpMainBut", "wait 2"));
        // While the button is held, the game is paused at time scale 0 and the fill has reached 1.
        Assert.Equal((0f, 1f), (Time.timeScale, helper.horizontalFillImage.fillAmount));
        Run("up jumpMainBut");
        Assert.True(Time.timeScale > 0);
        Assert.Contains("+flipButtonIcon", Run("wait 1.5"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("helpText: Release to complete", Run("down firstFlipMainBut", "wait 1"));
        string done = Run("up firstFlipMainBut", "wait 1.5");
        Assert.Contains("helpText: Tutorial completed", done);
        // After completion the menu scene loads and the statistic records the tutorial as done.
        Assert.Contains("scene 0 (menu) loaded", Run("wait 3"));
        Assert.True(Data.statistics.tutorialCompleted);
    }

    [Fact]
    public void EarlyReleasesShowTheFractionReachedInTheFailColour()
    {
        Enter("", "goRateMode");
        jumpHelper helper = Get<jumpHelper>();
        Run("down jumpMainBut", "wait 0.5");
        float reached = helper.horizontalFillImage.fillAmount;
        Run("up jumpMainBut");
        // A 0.5 s hold stops partway, and the fill keeps that value after release.
        Assert.InRange(reached, 0.1f, 0.9f);
        Assert.Equal(reached, helper.horizontalFillImage.fillAmount);
        Assert.Equal(helper.horizontalFailColor, helper.helpText.color);
        // Find returns null here, so the jump button is gone after a failed release.
        Assert.False(Find("jumpMainBut") != null);

        Run("wait 5");
        // Waiting 5 s and then completing the jump with a full 2 s hold reaches the flip step; the
        // 0.2 s hold on the flip button gives a partial fill.
        Run("down jumpMainBut", "wait 2", "up jumpMainBut", "wait 1.5", "down firstFlipMainBut", "wait 0.2");
        reached = helper.horizontalFillImage.fillAmount;
        Run("up firstFlipMainBut");
        Assert.InRange(reached, 0.1f, 0.9f);
        Assert.Equal(reached, helper.horizontalFillImage.fillAmount);
        // For the flip step the fail colour is checked on the fill image, not on the help text.
        Assert.Equal(helper.horizontalFailColor, helper.horizontalFillImage.color);
        Assert.False(Find("firstFlipMainBut") != null);
    }

    [Fact]
    public void KeyFWritesNumberedBlankScreenshots()
    {
        Fresh(Returning);
        // A new temp directory makes numbering start at 0.png and keeps files from other runs out.
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        Assert.Contains("screenshot written: " + Application.dataPath + "/0.png", Run("key F"));
        Assert.Contains("screenshot written: " + Application.dataPath + "/1.png", Run("key F"));
        byte[] png = File.ReadAllBytes(Application.dataPath + "/1.png");
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        Assert.Equal(new byte[] { 0, 0, 6, 0, 0, 0, 3, 96 }, png.Skip(16).Take(8));
        // After one more key press in rate mode, the earlier 0.png must still be present.
        Run("call menuManager.goRateMode", "key F");
        Assert.True(File.Exists(Application.dataPath + "/0.png"));
    }

    [Fact]
    public void DistortionEffectsOnTheCameraPassTheirValuesToTheMaterial()
    {
        Enter();
        GameObject camera = Find("Main Camera");
        Twirl twirl = camera.AddComponent<Twirl>();
        twirl.angle = 90;
        Vortex vortex = camera.AddComponent<Vortex>();
        Run("wait 0.1");
        // The material property on ImageEffectBase is non-public, so it is read through
        // reflection.
        Material twirled = (Material)typeof(ImageEffectBase).GetProperty("material", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(twirl);
        // An angle of 90 degrees is passed as 90 × π / 180 = π / 2 radians.
        Assert.Equal((float)System.Math.PI / 2, twirled.GetFloat("_Angle"), 5);
        // Only the angle was set, so the centre and radius are the component's defaults.
        Assert.Equal((0.5f, 0.3f), (twirled.GetFloat("_CenterX"), twirled.GetFloat("_RadiusY")));
        Material vortexed = (Material)typeof(ImageEffectBase).GetProperty("material", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(vortex);
        Assert.Equal(0.4f, vortexed.GetFloat("_RadiusX"));
    }

    [Fact]
    public void EffectsPlayAtTheirVolumeAndMusicFadesIn()
    {
        Enter();
        AudioSource effects = Find("audioEffects").GetComponent<AudioSource>(), music = Find("musicSource").GetComponent<AudioSource>();
        audioEffects.effectOn(3);
        // Effect 3 plays at volume 0.3, while effect 2 plays at full volume.
        Assert.Equal(("effect3", 0.3f, true), (effects.clip.name, effects.volume, effects.isPlaying));
        audioEffects.effectOn(2);
        Assert.Equal(("effect2", 1f), (effects.clip.name, effects.volume));
        Assert.StartsWith("music", music.clip.name);
        Assert.True(music.isPlaying);
        float volume = music.volume;
        Run("wait 1");
        Assert.Equal(volume + 0.13f, music.volume, 2);
        // The sources are looked up again after going home before both are checked as muted.
        Run("call levelManager.home", "wait 1", "call menuManager.audioMute");
        Assert.True(Find("audioEffects").GetComponent<AudioSource>().mute && Find("musicSource").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void TheTutorialHintPulsesAndRestartsAtItsRange()
    {
        Enter("");
        tutorialTouch pulse = Find("jumpButtonIcon").GetComponent<tutorialTouch>();
        Transform icon = pulse.transform;
        float before = icon.localScale.x;
        // Waiting 0.0167 s is about one frame; the loop runs while the scale grows and exits on
        // the first frame it shrinks.
        while (icon.localScale.x >= before)
        {
            Assert.True(icon.localScale.x < pulse.range + 0.1f);
            before = icon.localScale.x;
            Run("wait 0.0167");
        }
        // The largest scale seen reached the range and never passed range + 0.1, and the restart
        // sets scale 0.001 with full alpha.
        Assert.True(before >= pulse.range);
        Assert.Equal((0.001f, 1f), (icon.localScale.x, icon.GetComponent<Image>().color.a));
        Run("wait 0.2");
        // 0.2 s after the restart, the scale and alpha lie partway through the next pulse.
        Assert.InRange(icon.localScale.x, 0.4f, 0.7f);
        Assert.InRange(icon.GetComponent<Image>().color.a, 0.3f, 0.6f);
    }

    [Fact]
    public void ALocationSetsItsShadowDistance()
    {
        Enter();
        // Entering the location sets the shadow distance to 60.
        Assert.Equal(60, QualitySettings.shadowDistance);
    }

    [Fact]
    public void TouchButtonsTintWhilePressedAndIgnoreTouchesWhenInactive()
    {
        levelManager level = Enter();
        Image icon = Find("jumpMainBut").transform.GetChild(0).GetComponent<Image>();
        Run("down jumpMainBut");
        // The first target image of a pressed button takes the press colour, and it turns white
        // again after release.
        Assert.Equal(level.jumpMainBut.targetImages[0].pressColor, icon.color);
        Image flipIcon = Find("twoFlipMainBut").transform.GetChild(0).GetComponent<Image>();
        Assert.False(level.twoFlipMainBut.Active);
        // The inactive flip button already shows the press colour, and a touch on it reaches
        // nothing.
        Assert.Equal(level.twoFlipMainBut.targetImages[0].pressColor, flipIcon.color);
        Assert.Contains("the touch reaches nothing", Run("down twoFlipMainBut"));
        Run("wait 0.1", "up jumpMainBut");
        Assert.Equal(Color.white, icon.color);
    }
}
