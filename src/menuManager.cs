/*
 * Runs the main menu scene. Start loads the saved banner flags, fits the background to the
 * device's aspect ratio, sets the frame rate, recounts stars from PlayerPrefs, draws the level
 * page and grants achievements whose conditions already hold. Update runs three independent
 * animations: a sliding page change, the fade of a full-screen cover, and, on the first menu visit
 * in a process, a title fade-in/fade-out that hands off to the cover fade. Button handlers change
 * globalManager.pkflightData, write the matching PlayerPrefs key, then call one of the updateXPage
 * methods to redraw. The selected level lives in the static levelManager.currentLevel, and its
 * scene is loaded at build index currentLevel + 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every public UI reference is assigned in the inspector. Level, character and settings state is
/// read from static members of other classes, so it persists when this scene is loaded again.
/// </summary>
public class menuManager : MonoBehaviour {

    /// <summary>
    /// Indexed by levelManager.currentLevel in updateGamePage, so it needs one sprite for each
    /// level 0 to 7.
    /// </summary>
    public Sprite[] locScreens = new Sprite[8];
    /// <summary>
    /// Index 0 is the sprite shown while audio is on, and index 1 is shown while muted.
    /// </summary>
    public Sprite[] audioSprites = new Sprite[2];
	public Image uiLocImage;
	public Text levelName;
	public Text levelBestScore;
    public Text levelEndlessBestScore;

    /// <summary>
    /// Indexed by quest slot 0 to 2 of the level currently shown.
    /// </summary>
    public Image[] starLevel = new Image[3], starQuest = new Image[3];
    public Text[] txtQuest = new Text[3];
    public Image[] unlockPanel = new Image[3];
    public Text[] txtPanel = new Text[3];

    public GameObject lockedObject, freeModeBut, rateModeBut, nextBut, backBut;
    /// <summary>
    /// Static, so once the first Start sets it, it stays true for the rest of the process. Later
    /// returns to the menu skip the title intro.
    /// </summary>
    private static bool startGame = false;

    public Image[] elementCharJump = new Image[3], elementCharSpeed = new Image[3];

    public Image audioBut;
    /// <summary>
    /// unlockStartHide fades the title in and unlockStartHide2 fades it out. unlockHide then fades
    /// hideScreen away; Update chains them in that order.
    /// </summary>
    private bool unlockHide = false, unlockStartHide = false, unlockStartHide2 = false;
    public Image hideScreen;

    public Text nameApp, audioButTxt;
    public RectTransform backgroundImage;

    public GameObject moreGameBanner, pkflight2banner, fliprangeBanner;
    /// <summary>
    /// In-memory copies of the PlayerPrefs flags of the same names. Each banner is offered at most
    /// once while those keys stay saved.
    /// </summary>
    private static bool moreGameBannerShowed = false, flipRangeOfferShowed = false;

    public GameObject questPanel;
	public Text lockedTxt;
    public static bool questsSettings;

    //quest panel

    public Button endlessModeBut;
    public RectTransform endlessTxtPanel;

    /// <summary>
    /// True only while Update is sliding pages. changePage sets it and Update clears it.
    /// </summary>
    private bool isPageChange;
    /// <summary>
    /// Target x for the outgoing page: +1200 or -1200, opposite to where the incoming page starts.
    /// </summary>
    private float pageChangeX;
    public RectTransform[] pages;
    public Image[] pageButtons;
    /// <summary>
    /// Index of the page sliding out. Update deactivates it when the slide ends.
    /// </summary>
    private int prevPageNumber;
    public int currentPage = 0;

    //new pages
    public Image gameButIcon;
    public Text gameButText;
    public Image settingsButIcon;
    public Text settingsButText;
    public Image characterButIcon;
    public Text characterButText;
    public Image leaderboardButIcon;
    public Text leaderboardButText;

    private bool toCharacterPanel, toGamePanel, toLeaderboardPanel, toSettingsPanel;
    public Transform pageControl;

    public GameObject gamePanel, characterPanel, leaderboardPanel, settingsPanel;

    public Image gameButUIImage,characterButUIImage, leaderboardButUIImage, settingsButUIImage;
    //new pages

    //settings
    public Text qualityButText, baterrySavingModeTxt;
    //settings

    //character skills
    public Text characterPageLevel;
    public Text sliderTxt, expPointsTxt;
    public Image sliderlevel;
    public Button plusJump,minosJump,plusSpeed,minosSpeed;
    /// <summary>
    /// Slide speed in UI units per second, set in changePage. At 3000, a 1200-unit offset takes 0.4
    /// seconds.
    /// </summary>
    float speedTranslate = 0;
    //character skills

    //clothes
    public Text currentLevelClothes;
    public Image[] heroSelectBut = new Image[9];
    public Text[] selectHeroTxt = new Text[9];
    //clothes

    public void replayTutorial()
    {
        // Clears tutorialCompleted and loads build index 1 in rate mode with level 0 selected.
        // This is the same scene goRateMode loads for level 0, since levels sit at currentLevel +
        // 1.
        globalManager.pkflightData.statistics.tutorialCompleted = false;
        audioEffects.effectOn(0);
        levelManager.isFreeMode = false;
        levelManager.currentLevel = 0;
        SceneManager.LoadScene(1);
    }

    void Start () {

        // GetInt returns 0 for a missing key, so on a fresh install both flags stay false and both
        // banners are still to be offered.
        if (PlayerPrefs.GetInt("moreGameBannerShowed") == 1)
        {
            moreGameBannerShowed = true;
        }

        if (PlayerPrefs.GetInt("flipRangeOfferShowed") == 1)
        {
            flipRangeOfferShowed = true;
        }

        // The banner stays hidden until the hideScreen fade in Update finishes.
        moreGameBanner.SetActive(false);

        // The fades in Update use Time.deltaTime, which is scaled by timeScale. A timeScale of 0
        // left in effect would freeze them.
        Time.timeScale = 1;
        // Reset on every menu load, so only goEndlessMode turns endless mode on.
        levelManager.isEndless = false;

        // Any aspect ratio string that matches no case leaves the background at its scene layout.
        // "10/16" only re-centres it.
        switch (globalManager.pkflightData.currentDevice.aspectRatio)
        {
            case "3/4":

                backgroundImage.anchoredPosition = new Vector2(0, 0);
                backgroundImage.sizeDelta = new Vector2(190.6f, 119.2f);

                break;
            case "10/16":

                backgroundImage.anchoredPosition = new Vector2(0, 0);

                break;
            case "2/3":

                backgroundImage.anchoredPosition = new Vector2(0, 0);
                backgroundImage.sizeDelta = new Vector2(170.4f, 106.2f);

                break;
            case "9/18":

                backgroundImage.anchoredPosition = new Vector2(0, -51);
                backgroundImage.sizeDelta = new Vector2(197.3f, 123.4f);

                // Needs an active object named "Canvas" with a CanvasScaler in the scene. Only the
                // "9/18" case changes the reference resolution.
                GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution = new Vector2(1000, 600);

                break;
        }

        characterPanel.SetActive(false);

        // The cover starts fully opaque, so the menu is revealed only through the fade in Update.
        hideScreen.color = new Color(hideScreen.color.r, hideScreen.color.g, hideScreen.color.b, 1);

        // Uses the same 30/60 values that changeBatterySavingMode sets when toggled.
        if (globalManager.pkflightData.gameSettings.batterySavingMode)
        {
            Application.targetFrameRate = 30;
        }
        else
        {
            Application.targetFrameRate = 60;
        }

        // First menu visit in this process: apply the saved mute, show the title and call
        // achievements.logIn. currentLevel is reset to 0. hideScreen blocks input until the title
        // fade chain ends.
        if (!startGame)
        {
            if (globalManager.pkflightData.gameSettings.audioMute)
            {
                audioEffects.isMute = true;
                audioEffects.muteAudio();
                musicSource.isMute = true;
                musicSource.muteAudio();
            }

            nameApp.gameObject.SetActive(true);
            achievements.logIn();
            startGame = true;
            levelManager.currentLevel = 0;
            hideScreen.raycastTarget = true;
            unlockStartHide = true;
        }
        else
        {
            // Later visits skip the title and only fade the cover. currentLevel is kept, so the
            // menu reopens on the level last played.
            unlockHide = true;
        }

        // Stars must be counted before updateGamePage, because its unlock check compares starCount
        // with the level's priceInStars.
        recalculateStars();
        updateGamePage();

        questsSettings = true;

        achievements.sendScore();

        // The level thresholds add up: a character at level 12 triggers both LEVEL_5 and LEVEL_10.
        // Each setAchievement call repeats on every Start while its condition holds.
        if (globalManager.pkflightData.character.level >= 5)
        {
            achievements.setAchievement("ACHIEVEMENT_ID_LEVEL_5");
        }

        if (globalManager.pkflightData.character.level >= 10)
        {
            achievements.setAchievement("ACHIEVEMENT_ID_LEVEL_10");
        }

        if (globalManager.pkflightData.character.level >= 15)
        {
            achievements.setAchievement("ACHIEVEMENT_ID_LEVEL_15");
        }

        if (globalManager.pkflightData.statistics.fallCount >= 100)
        {
            achievements.setAchievement("ACHIEVEMENT_ID_FALLS_100");
        }


        // 3 is the highest skill value allowed by the button rules in updateSkillsPage.
        if (globalManager.pkflightData.character.rotateSpeedMax == 3)
        {
            achievements.setAchievement("ACHIEVEMENT_ID_ROTATE_SPEED_MAX");
        }

        if (globalManager.pkflightData.character.powerJumpMax == 3)
        {
            achievements.setAchievement("ACHIEVEMENT_ID_POWER_JUMP_MAX");
        }

        // Slots 1 to 4 are checked and slot 0 is left out. This matches updateSkillsPage, which
        // draws panel i for trick slot i + 1.
        if (globalManager.pkflightData.character.trickUnlocked[1] && globalManager.pkflightData.character.trickUnlocked[2] && globalManager.pkflightData.character.trickUnlocked[3] && globalManager.pkflightData.character.trickUnlocked[4])
        {
            achievements.setAchievement("ACHIEVEMENT_ID_ALL_TRICKS");
        }

        if (globalManager.pkflightData.statistics.horizontalBarSuccessCount >= 25)
        {
            achievements.setAchievement("ACHIEVEMENT_ID_HORIZONTAL_BAR_25");
        }

        if (globalManager.pkflightData.statistics.doubleFlipCount >= 30)
        {
            achievements.setAchievement("ACHIEVEMENT_ID_DOUBLE_FLIP_30");
        }

        if (globalManager.pkflightData.statistics.tripleFlipCount >= 10)
        {
            achievements.setAchievement("ACHIEVEMENT_ID_TRIPLE_FLIP_10");
        }
    }
    public void questPanelOn()
    {
        audioEffects.effectOn(0);
        // effectOn runs even for a locked level, but the panel only toggles when the current level
        // is unlocked.
        if (globalManager.pkflightData.levels[levelManager.currentLevel].unlocked)
        {                
             if (!questPanel.activeSelf)
            {
                questPanel.SetActive(true);
            }
            else
            {
                questPanel.SetActive(false);
            }
        }
      
    }

    public void nextLoc()
    {
        audioEffects.effectOn(0);
        // No bounds check here. updateGamePage keeps the range 0 to 7 by hiding the next button at
        // 7 and the back button at 0.
        levelManager.currentLevel++;
        updateGamePage();
    }
    public void backLoc()
    {
        audioEffects.effectOn(0);
        levelManager.currentLevel--;
        updateGamePage();
    }
    public void goRateMode()
    {
        audioEffects.effectOn(0);
        levelManager.isFreeMode = false;
        // Level n is loaded from build index n + 1.
        SceneManager.LoadScene(levelManager.currentLevel + 1);
    }

    public void goFreeMode()
    {
        audioEffects.effectOn(0);
        levelManager.isFreeMode = true;
        SceneManager.LoadScene(levelManager.currentLevel + 1);
    }

    public void goEndlessMode()
    {
        audioEffects.effectOn(0);
        levelManager.isFreeMode = false;
        // Both flags are set for endless mode. Start clears isEndless again when the menu loads.
        levelManager.isEndless = true;
        SceneManager.LoadScene(levelManager.currentLevel + 1);
    }
    public void showLeaderboardMenu()
    {
        audioEffects.effectOn(0);
        achievements.showGCLeaderboard();
    }
    void Update()
    {
        if (isPageChange)
        {
            // MoveTowards lands exactly on its target, so these exact comparisons do become false,
            // and the slide ends.
            if (pages[currentPage].anchoredPosition.x != 0 || pages[prevPageNumber].anchoredPosition.x != pageChangeX)
            {
                pages[currentPage].anchoredPosition = Vector3.MoveTowards(pages[currentPage].anchoredPosition, new Vector3(0, pages[currentPage].anchoredPosition.y, 0), Time.deltaTime * speedTranslate);
                pages[prevPageNumber].anchoredPosition = Vector3.MoveTowards(pages[prevPageNumber].anchoredPosition, new Vector3(pageChangeX, pages[prevPageNumber].anchoredPosition.y, 0), Time.deltaTime * speedTranslate);
            }
            else
            {
                // The outgoing page is deactivated only after both pages are in place.
                pages[prevPageNumber].gameObject.SetActive(false);
                isPageChange = false;
            }
        }

        if (unlockHide)
        {
            // Alpha drops by 2 per second, so a fully opaque cover clears in about 0.5 seconds.
            if (hideScreen.color.a > 0.001f)
            {
                hideScreen.color = new Color(hideScreen.color.r, hideScreen.color.g, hideScreen.color.b, hideScreen.color.a - Time.deltaTime * 2f);
            }
            else
            {
                // Once the cover is fully clear, at most one banner is offered: the moreGame one
                // with pkflight2banner first, then the flipRange one on a later visit. Each flag
                // is saved to PlayerPrefs before its banner is shown.
                hideScreen.color = new Color(hideScreen.color.r, hideScreen.color.g, hideScreen.color.b, 0f);

                    if (!moreGameBannerShowed)
                    {
                        moreGameBannerShowed = true;
                        PlayerPrefs.SetInt("moreGameBannerShowed", 1);
                        moreGameBanner.SetActive(true);
                        pkflight2banner.SetActive(true);
                        fliprangeBanner.SetActive(false);
                    }
                    else if(!flipRangeOfferShowed)
                    {
                        flipRangeOfferShowed = true;
                        PlayerPrefs.SetInt("flipRangeOfferShowed", 1);
                        moreGameBanner.SetActive(true);
                        pkflight2banner.SetActive(false);
                        fliprangeBanner.SetActive(true);
                    }
                unlockHide = false;
            }
        }

        if (unlockStartHide)
        {
            // The title gains 0.5 alpha per second, about 2 seconds to fully visible, then loses
            // it at the same rate in the next block.
            if (nameApp.color.a < 0.999f)
            {
                nameApp.color = new Color(nameApp.color.r, nameApp.color.g, nameApp.color.b, nameApp.color.a + Time.deltaTime * 0.5f);
            }
            else
            {
                nameApp.color = new Color(nameApp.color.r, nameApp.color.g, nameApp.color.b, 1);
                unlockStartHide = false;
                unlockStartHide2 = true;
            }
        }

        if (unlockStartHide2)
        {
            if (nameApp.color.a > 0.001f)
            {
                nameApp.color = new Color(nameApp.color.r, nameApp.color.g, nameApp.color.b, nameApp.color.a - Time.deltaTime * 0.5f);
            }
            else
            {
                nameApp.color = new Color(nameApp.color.r, nameApp.color.g, nameApp.color.b, 0f);
                // Ends the intro: hide the title, start the cover fade, and stop hideScreen from
                // catching taps.
                nameApp.gameObject.SetActive(false);
                unlockStartHide2 = false;
                unlockHide = true;
                hideScreen.raycastTarget = false;
            }
        }

    }

    public void audioMute()
    {
        // Branches on audioEffects.isMute rather than the saved setting. Both the saved setting
        // and PlayerPrefs "isMute" are then updated to match.
        if (!audioEffects.isMute)
        {
            audioButTxt.text = "Off";
            audioBut.sprite = audioSprites[1];

            globalManager.pkflightData.gameSettings.audioMute = true;
            PlayerPrefs.SetInt("isMute", 1);
            audioEffects.isMute = true;
            musicSource.isMute = true;
            // muteAudio is called in both branches, after isMute has been set. The same applies to
            // audioEffects.muteAudio after the if/else.
            musicSource.muteAudio();
        }
        else
        {
            audioButTxt.text = "On";
            audioBut.sprite = audioSprites[0];

            PlayerPrefs.SetInt("isMute", 0);
            globalManager.pkflightData.gameSettings.audioMute = false;
            audioEffects.isMute = false;
            musicSource.isMute = false;
            musicSource.muteAudio();
        }
        audioEffects.muteAudio();
    }

    public void changePage(int nextPage)
    {
        speedTranslate = 3000;
        // Remembered so Update can slide this page out and then deactivate it.
        prevPageNumber = currentPage;

        // The outgoing tab becomes clickable again with its first child icon at full opacity. The
        // incoming tab is dimmed to 0.3 and made unclickable below, so tapping the open tab never
        // calls this.
        pageButtons[currentPage].raycastTarget = true;
        pageButtons[currentPage].GetComponent<RectTransform>().GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);

        // Moving to a lower index, the new page enters from x = -1200 and the old one leaves
        // toward +1200. Moving higher, it is mirrored. For example, going from 2 to 0 places page
        // 0 at -1200 and slides page 2 to +1200.
        if (currentPage > nextPage)
        {                
            pageChangeX = 1200;
            currentPage = nextPage;
            pages[currentPage].anchoredPosition = new Vector3(-1200, pages[currentPage].anchoredPosition.y, 0);
        }
        else
        {
            pageChangeX = -1200;
            currentPage = nextPage;
            pages[currentPage].anchoredPosition = new Vector3(1200, pages[currentPage].anchoredPosition.y, 0);
        }

        pageButtons[currentPage].GetComponent<RectTransform>().GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
        
        pages[currentPage].gameObject.SetActive(true);

        // Deactivates every page except the two taking part, for example a page still sliding out
        // from a change that was interrupted.
        for (int i = 0; i < pageButtons.Length; i++)
        {
            if (i != currentPage && i != prevPageNumber)
            {
                pages[i].gameObject.SetActive(false);
            }
        }

        pageButtons[currentPage].raycastTarget = false;

        isPageChange = true;

        audioEffects.effectOn(0);

        // Only the target page is refreshed. Page 0 is settings, 2 skills and 3 clothes. Page 1 is
        // redrawn by Start, nextLoc and backLoc instead.
        switch (nextPage)
        {
            case 0: updateSettingsPage(); break;
            case 1: break;
            case 2: updateSkillsPage(); break;
            case 3: updateClothesPage(); break;
        }
    }

    void recalculateStars()
    {
        // Reset first, then rebuilt from PlayerPrefs. The total is the number of "quests" keys
        // equal to 1 across levelCount × 3 slots.
        globalManager.pkflightData.statistics.starCount = 0;
        for (byte i = 0; i < globalManager.levelCount; i++)
        {
            for (byte j = 0; j < 3; j++)
            {
                // The key is level then slot, for example "quests31" for level 3, quest 1.
                // Completion is only ever set to true here, never cleared.
                if (PlayerPrefs.GetInt("quests" + i.ToString() + j.ToString()) == 1)
                {
                    globalManager.pkflightData.quests[i, j].complete = true;
                    globalManager.pkflightData.statistics.starCount++;
                    // A completed first slot is forced to questType 0, which updateGamePage labels
                    // "Pass the level".
                    if (j == 0)
                    {
                        globalManager.pkflightData.quests[i, j].questType = 0;
                    }
                }
            }
        }
    }

    void updateSettingsPage()
    {
        // Any value other than "low", such as the "normal" that qualitySwap writes, is shown as
        // High.
        if(globalManager.pkflightData.gameSettings.graphicQuality=="low")
        {
            qualityButText.text = "Low";
        }
        else
        {
            qualityButText.text = "High";
        }

        if (globalManager.pkflightData.gameSettings.audioMute)
        {
            audioButTxt.text = "Off";
            audioBut.sprite = audioSprites[1];
        }
        else
        {
            audioButTxt.text = "On";
            audioBut.sprite = audioSprites[0];
        }

        if (globalManager.pkflightData.gameSettings.batterySavingMode)
        {
            baterrySavingModeTxt.text = "On";
        }
        else
        {
            baterrySavingModeTxt.text = "Off";
        }
    }

    void updateGamePage()
    {
        // A level unlocks once, when stars reach its price, and it is saved to PlayerPrefs. For
        // example, 7 stars against a price of 6 unlocks the level and writes "levelUnlocked" +
        // index = 1. Nothing here locks it again.
        if (globalManager.pkflightData.statistics.starCount >= globalManager.pkflightData.levels[levelManager.currentLevel].priceInStars && !globalManager.pkflightData.levels[levelManager.currentLevel].unlocked)
        {           
            globalManager.pkflightData.levels[levelManager.currentLevel].unlocked = true;
            PlayerPrefs.SetInt("levelUnlocked" + levelManager.currentLevel, 1);
        }

        if (globalManager.pkflightData.levels[levelManager.currentLevel].unlocked)
        {
            rateModeBut.SetActive(true);
            lockedObject.SetActive(false);
            // Endless and free mode start hidden. The loop below shows them if any one of the
            // three quests is complete.
            endlessModeBut.gameObject.SetActive(false);
            freeModeBut.SetActive(false);

            for (byte i = 0; i < 3; i++)
            {
                if (globalManager.pkflightData.quests[levelManager.currentLevel, i].complete)
                {
                    starLevel[i].color = new Color(1, 0.43f, 0, 1);
                    starQuest[i].color = new Color(1, 0.43f, 0, 1);
                    txtQuest[i].color = new Color(1, 1, 1, 1);
                    endlessModeBut.gameObject.SetActive(true);
                    freeModeBut.SetActive(true);
                }
                else
                {
                    starLevel[i].color = new Color(1, 1, 1, 0.16f);
                    starQuest[i].color = new Color(1, 1, 1, 0.16f);
                    txtQuest[i].color = new Color(1, 1, 1, 0.75f);
                }

                // Values 0 to 4 have texts. Any other questType leaves the text from the previous
                // redraw.
                switch (globalManager.pkflightData.quests[levelManager.currentLevel, i].questType)
                {
                    case 0:txtQuest[i].text = "Pass the level"; break;
                    case 1: txtQuest[i].text = "Complete " + globalManager.pkflightData.quests[levelManager.currentLevel, i].questEnd + " double flips"; break;
                    case 2:txtQuest[i].text = "Score more than " + globalManager.pkflightData.quests[levelManager.currentLevel, i].questEnd + " points"; break;
                    case 3:txtQuest[i].text = "Complete " + globalManager.pkflightData.quests[levelManager.currentLevel, i].questEnd + " triple flips"; break;
                    case 4: txtQuest[i].text = "Pass the level without falling"; break;
                }
            }

            // Closed on every redraw, so changing level always closes the quest panel.
            questPanel.SetActive(false);

        }
        else
        {
            freeModeBut.SetActive(false);
            rateModeBut.SetActive(false);
            endlessModeBut.gameObject.SetActive(false);
            questPanel.SetActive(false);
            // Shows progress as stars over price, for example "4/6".
            lockedTxt.text = globalManager.pkflightData.statistics.starCount + "/" + globalManager.pkflightData.levels[levelManager.currentLevel].priceInStars;

            for (byte i = 0; i < 3; i++)
            {
                starLevel[i].color = new Color(1, 1, 1, 0.16f);
            }
            lockedObject.SetActive(true);
        }

        // Level count fixed at 8: back is hidden on the first level and next on the last.
        if (levelManager.currentLevel == 0)
        {
            backBut.SetActive(false);
            nextBut.SetActive(true);
        }

        if (levelManager.currentLevel == 7)
        {
            backBut.SetActive(true);
            nextBut.SetActive(false);
        }

        if (levelManager.currentLevel > 0 && levelManager.currentLevel < 7)
        {
            backBut.SetActive(true);
            nextBut.SetActive(true);
        }

        uiLocImage.sprite = locScreens[levelManager.currentLevel];        
        levelBestScore.text = globalManager.pkflightData.levels[levelManager.currentLevel].bestScore.ToString();
        levelEndlessBestScore.text = globalManager.pkflightData.levels[levelManager.currentLevel].bestScoreEndless.ToString();
        // Shown 1-based: level index 0 appears as "Loc.1".
        levelName.text = "Loc." + (levelManager.currentLevel+1);
    }

    void updateSkillsPage()
    {
        // Plus is enabled below 3 when there is already-bought headroom (powerJumpMax > powerJump)
        // or a skill point to raise the max. Minus needs a value above 1, so the buttons keep
        // powerJump between 1 and 3.
        if (globalManager.pkflightData.character.powerJump != 3)
        {
            if (globalManager.pkflightData.character.powerJumpMax > globalManager.pkflightData.character.powerJump || globalManager.pkflightData.character.skillPoints > 0)
            {
                plusJump.interactable = true;
            }
            else
            {
                plusJump.interactable = false;
            }
        }
        else
        {
            plusJump.interactable = false;
        }

        if (globalManager.pkflightData.character.powerJump > 1)
        {
            minosJump.interactable = true;
        }
        else
        {
            minosJump.interactable = false;
        }

        if (globalManager.pkflightData.character.rotateSpeed != 3)
        {
            if (globalManager.pkflightData.character.rotateSpeedMax > globalManager.pkflightData.character.rotateSpeed || globalManager.pkflightData.character.skillPoints > 0)
            {
                plusSpeed.interactable = true;
            }
            else
            {
                plusSpeed.interactable = false;
            }
        }
        else
        {
            plusSpeed.interactable = false;
        }

        if (globalManager.pkflightData.character.rotateSpeed > 1)
        {
            minosSpeed.interactable = true;
        }
        else
        {
            minosSpeed.interactable = false;
        }        

        // Three pips. Index below the current value is solid blue, below the max but not the
        // current value is faded blue, and beyond the max is gray. For example, max 2 and current
        // 1 gives solid, faded, gray.
        for (byte i = 0; i < 3; i++)
        {
            if (globalManager.pkflightData.character.powerJumpMax > i)
            {
                if (globalManager.pkflightData.character.powerJump > i)
                {
                    elementCharJump[i].color = new Color(0.275f, 0.45f, 0.58f, 1f);
                }
                else
                {
                    elementCharJump[i].color = new Color(0.275f, 0.45f, 0.58f, 0.4f);
                }
            }
            else
            {
                elementCharJump[i].color = new Color(0.58f, 0.58f, 0.58f, 0.4f);
            }
        }

        for (byte i = 0; i < 3; i++)
        {
            if (globalManager.pkflightData.character.rotateSpeedMax > i)
            {
                if (globalManager.pkflightData.character.rotateSpeed > i)
                {
                    elementCharSpeed[i].color = new Color(0.275f, 0.45f, 0.58f, 1f);                
                }
                else
                {
                    elementCharSpeed[i].color = new Color(0.275f, 0.45f, 0.58f, 0.4f);
                }
            }
            else
            {
                elementCharSpeed[i].color = new Color(0.58f, 0.58f, 0.58f, 0.4f);
            }
        }

        characterPageLevel.text = "Level " + globalManager.pkflightData.character.level;
        // The level target is level × 250. At level 4 the target is 1000, and 600 experience fills
        // the bar to 0.6; 250f forces float division.
        sliderTxt.text = globalManager.pkflightData.character.expPoints.ToString() + "/" + globalManager.pkflightData.character.level * 250;
        sliderlevel.fillAmount = globalManager.pkflightData.character.expPoints / (globalManager.pkflightData.character.level * 250f);
        // The text shown is skillPoints, the same value that the skill and trick purchases spend.
        expPointsTxt.text = "Experience points: " + globalManager.pkflightData.character.skillPoints;

        // Panel i stands for trick slot i + 1, which costs i + 1 points. Learned tricks hide the
        // panel. Too few points shows blue "points/cost", for example "1/2" on panel 1. Otherwise
        // it shows green "Learn".
        for (byte i = 0; i < globalManager.pkflightData.character.trickUnlocked.Length - 1; i++)
        {
            if (globalManager.pkflightData.character.trickUnlocked[i + 1])
            {
                unlockPanel[i].gameObject.SetActive(false);
            }
            else if (globalManager.pkflightData.character.skillPoints < i + 1)
            {
                unlockPanel[i].color = new Color(0, 0.615f, 1, 1);
                txtPanel[i].text = globalManager.pkflightData.character.skillPoints + "/" + (i + 1);
            }
            else
            {
                unlockPanel[i].color = new Color(0, 1, 0.33f, 1);
                txtPanel[i].text = "Learn";
            }
        }
    }

    public void showPrivacyPolicy()
    {
        // Opens the policy page outside the app through Application.OpenURL.
        Application.OpenURL("http://studio.example/privacypolicy");
    }

    void updateClothesPage()
    {
        currentLevelClothes.text = "Level " + globalManager.pkflightData.character.level;

        // Each skin is either selected (not clickable), affordable at the current level (clickable
        // "Select"), or locked. A locked skin priced at level 6 for a level-4 character shows a
        // gray "Level 6" and cannot be tapped.
        for (byte i = 0; i < globalManager.skinCount; i++)
        {
            if (globalManager.pkflightData.character.currentSkin == i)
            {
                heroSelectBut[i].raycastTarget = false;
                heroSelectBut[i].color = new Color(0.15f, 0.47f, 1, 1);
                selectHeroTxt[i].text = "Selected";
            }
            else
            {
                if (globalManager.pkflightData.character.level >= globalManager.pkflightData.character.skinPriceInCharacterLevel[i])
                {
                    heroSelectBut[i].raycastTarget = true;
                    heroSelectBut[i].color = new Color(0.15f, 0.15f, 0.15f, 1);
                    selectHeroTxt[i].text = "Select";
                }
                else
                {
                    heroSelectBut[i].raycastTarget = false;
                    heroSelectBut[i].color = new Color(0.36f, 0.36f, 0.36f, 1);
                    selectHeroTxt[i].text = "Level " + globalManager.pkflightData.character.skinPriceInCharacterLevel[i];
                }
            }
        }
    }

    public void learnTrick(int numberTrick)
    {
        // The cost equals the trick number, matching the panel display. Already learned tricks, or
        // too few points, do nothing, not even the sound.
        if (globalManager.pkflightData.character.skillPoints >= numberTrick && !(globalManager.pkflightData.character.trickUnlocked[numberTrick]))
        {
            audioEffects.effectOn(2);

            globalManager.pkflightData.character.skillPoints -= numberTrick;
            // Skill points are saved under the "expPoints" key, the same key the skill methods
            // use.
            PlayerPrefs.SetInt("expPoints", globalManager.pkflightData.character.skillPoints);

            PlayerPrefs.SetInt("unlockTrick" + numberTrick, 1);
            globalManager.pkflightData.character.trickUnlocked[numberTrick] = true;

            updateSkillsPage();
        }
    }

    public void qualitySwap()
    {
        audioEffects.effectOn(0);
        // Toggles between "low" and "normal", saving 1 or 0 to "isQualityLow".
        if (globalManager.pkflightData.gameSettings.graphicQuality != "low")
        {
            PlayerPrefs.SetInt("isQualityLow", 1);
            globalManager.pkflightData.gameSettings.graphicQuality = "low";
        }
        else
        {
            PlayerPrefs.SetInt("isQualityLow", 0);
            globalManager.pkflightData.gameSettings.graphicQuality = "normal";
        }
        updateSettingsPage();
    }

    public void changeBatterySavingMode()
    {
        audioEffects.effectOn(0);
        // Flips the flag and sets the frame rate right away, using the same 30/60 values as Start.
        if (globalManager.pkflightData.gameSettings.batterySavingMode)
        {
            globalManager.pkflightData.gameSettings.batterySavingMode = false;
            Application.targetFrameRate = 60;
            PlayerPrefs.SetInt("batterySavingMode", 0);
        }
        else
        {
            globalManager.pkflightData.gameSettings.batterySavingMode = true;
            Application.targetFrameRate = 30;
            PlayerPrefs.SetInt("batterySavingMode", 1);
        }
        updateSettingsPage();
    }

    public void jumpPowerChange(string oper)
    {
        audioEffects.effectOn(0);

        // Any value other than "plus" decreases. The gating in updateSkillsPage keeps the result
        // within 1 to 3.
        if (oper == "plus")
        {
            // At the max, raising costs one skill point and lifts the max and the current value
            // together. Below the max, it returns to an already-bought level for free. For
            // example, max 2 and current 1: plus gives 2 for free, and plus again spends a point
            // for max 3 and current 3.
            if (globalManager.pkflightData.character.powerJumpMax == globalManager.pkflightData.character.powerJump)
            {
                if (globalManager.pkflightData.character.skillPoints > 0)
                {
                    globalManager.pkflightData.character.skillPoints--;
                    PlayerPrefs.SetInt("expPoints", globalManager.pkflightData.character.skillPoints);

                    globalManager.pkflightData.character.powerJumpMax++;
                    PlayerPrefs.SetInt("maxPowerJump", globalManager.pkflightData.character.powerJumpMax);
                    globalManager.pkflightData.character.powerJump += 1;
                    PlayerPrefs.SetInt("powerJump", globalManager.pkflightData.character.powerJump);
                }
            }
            else
            {
                globalManager.pkflightData.character.powerJump += 1;
                PlayerPrefs.SetInt("powerJump", globalManager.pkflightData.character.powerJump);
            }
        }
        else
        {
            globalManager.pkflightData.character.powerJump--;
            PlayerPrefs.SetInt("powerJump", globalManager.pkflightData.character.powerJump);
        }

        updateSkillsPage();
    }

    public void speedRotateChange(string oper)
    {
        audioEffects.effectOn(0);

        if (oper == "plus")
        {
            // Same rules as jumpPowerChange, applied to rotation speed and its own PlayerPrefs
            // keys.
            if (globalManager.pkflightData.character.rotateSpeedMax == globalManager.pkflightData.character.rotateSpeed)
            {
                if (globalManager.pkflightData.character.skillPoints > 0)
                {
                    globalManager.pkflightData.character.skillPoints--;
                    PlayerPrefs.SetInt("expPoints", globalManager.pkflightData.character.skillPoints);

                    globalManager.pkflightData.character.rotateSpeedMax++;
                    PlayerPrefs.SetInt("maxSpeedRotate", globalManager.pkflightData.character.rotateSpeedMax);
                    globalManager.pkflightData.character.rotateSpeed += 1;
                    PlayerPrefs.SetInt("speedRotate", globalManager.pkflightData.character.rotateSpeed);
                }
            }
            else
            {
                globalManager.pkflightData.character.rotateSpeed += 1;
                PlayerPrefs.SetInt("speedRotate", globalManager.pkflightData.character.rotateSpeed);
            }
        }
        else
        {
            globalManager.pkflightData.character.rotateSpeed--;
            PlayerPrefs.SetInt("speedRotate", globalManager.pkflightData.character.rotateSpeed);
        }

        updateSkillsPage();
    }

    public void selectHero(int numberHero)
    {
        audioEffects.effectOn(0);

        // No level check here. updateClothesPage disables raycasts on buttons for skins the
        // character's level cannot use.
        PlayerPrefs.SetInt("currentHero", numberHero);
        globalManager.pkflightData.character.currentSkin = numberHero;

        updateClothesPage();
    }

    public void downloadNewGame()
    {
        audioEffects.effectOn(0);

        // Opens an external store listing through Application.OpenURL.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parkourflight2");
    }

    public void downloadFlipRange()
    {
        audioEffects.effectOn(0);

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fliprange");
    }

    public void dontShowBannerAgain()
    {
        audioEffects.effectOn(0);

        moreGameBanner.SetActive(false);
        // If the flipRange offer has not been shown yet, it replaces the closed banner at once and
        // is marked as shown. So the second offer can follow the first without a later menu visit.
        if(!flipRangeOfferShowed)
        {
            flipRangeOfferShowed = true;
            PlayerPrefs.SetInt("flipRangeOfferShowed", 1);
            moreGameBanner.SetActive(true);
            pkflight2banner.SetActive(false);
            fliprangeBanner.SetActive(true);
        }
    }
}
