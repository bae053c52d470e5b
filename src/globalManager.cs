/*
 * Loads saved player data into the static pkflightData once per run. The static isInit flag makes
 * Awake on any later instance do nothing. Awake reads PlayerPrefs settings, statistics, character
 * stats, unlocked tricks and levels, records the screen size and an aspect-ratio label, then
 * builds the fixed quest table and counts stars from saved quest completion. Other classes read
 * globalManager.pkflightData, and gameManager uses defaults when it is null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using pkflightdll;

public class globalManager : MonoBehaviour
{
	public const int trickCount = 5;
	public const int levelCount = 8;
	public const int skinCount = 9;
	public static pkflightdata pkflightData;
	private static bool firstTimeInGame;

	private static bool isInit;

	void Awake ()
	{
		if (!isInit) {
			isInit = true;
			pkflightData = new pkflightdata();
			this.getSavedData();
			this.getDeviceInfo();
			getQuestData();
		}
	}

	void getSavedData ()
	{
		// Flags are saved as int 1. A missing key reads as 0 and leaves the default in place.
		if (PlayerPrefs.GetInt("firstTimeInGame") == 1) {
			firstTimeInGame = true;
		}
		if (PlayerPrefs.GetInt("batterySavingMode") == 1) {
			pkflightData.gameSettings.batterySavingMode = true;
		}
		if (PlayerPrefs.GetInt("isMute") == 1) {
			pkflightData.gameSettings.audioMute = true;
		}
		if (PlayerPrefs.GetInt("isQualityLow") == 1) {
			pkflightData.gameSettings.graphicQuality = "low";
		}
		pkflightData.statistics.fallCount = PlayerPrefs.GetInt("fallCount");
		pkflightData.statistics.horizontalBarSuccessCount = PlayerPrefs.GetInt("horizontalBarSucces");
		pkflightData.statistics.doubleFlipCount = PlayerPrefs.GetInt("doubleFlipCount");
		pkflightData.statistics.tripleFlipCount = PlayerPrefs.GetInt("tripleFlipCount");
		if (PlayerPrefs.GetInt("isTutorial2") == 1) {
			pkflightData.statistics.tutorialCompleted = true;
		}
		pkflightData.character.currentSkin = PlayerPrefs.GetInt("currentHero", 0);
		pkflightData.character.level = PlayerPrefs.GetInt("characterLevel", 1);
		pkflightData.character.expPoints = PlayerPrefs.GetInt("characterExpPoints");
		pkflightData.character.skillPoints = PlayerPrefs.GetInt("expPoints");

		pkflightData.character.trickUnlocked = new bool[ trickCount ];
		// Trick 0 is always unlocked; the others come from the unlockTrick keys with indices 1 to
		// 4.
		pkflightData.character.trickUnlocked[ 0 ] = true;		
		for (byte i = 1; i < pkflightData.character.trickUnlocked.Length; i++) {
			if (PlayerPrefs.GetInt("unlockTrick" + i.ToString()) == 1) {
				pkflightData.character.trickUnlocked[ i ] = true;
			}
		}
		// A missing stat key reads as 1.
		pkflightData.character.rotateSpeedMax = PlayerPrefs.GetInt("maxSpeedRotate", 1);
		pkflightData.character.powerJumpMax = PlayerPrefs.GetInt("maxPowerJump", 1);
		pkflightData.character.powerJump = PlayerPrefs.GetInt("powerJump", 1);
		pkflightData.character.rotateSpeed = PlayerPrefs.GetInt("speedRotate", 1);


		// Only skins 3 to 8 get a character-level price; skins 0 to 2 stay 0.
		pkflightData.character.skinPriceInCharacterLevel = new int[ skinCount ];
		pkflightData.character.skinPriceInCharacterLevel[3] = 4;
		pkflightData.character.skinPriceInCharacterLevel[4] = 4;
		pkflightData.character.skinPriceInCharacterLevel[5] = 4;
		pkflightData.character.skinPriceInCharacterLevel[6] = 9;
		pkflightData.character.skinPriceInCharacterLevel[7] = 9;
		pkflightData.character.skinPriceInCharacterLevel[8] = 9;

		pkflightData.levels = new level[ levelCount ];
		pkflightData.levels[0].unlocked = true;
		pkflightData.levels[0].bestScore = PlayerPrefs.GetInt("bestScoreLevel0");
		pkflightData.levels[0].bestScoreEndless = PlayerPrefs.GetInt("endlessBestScoreLevel0");
		// Level 0 is always unlocked. A locked level costs i * 2 stars, so level 5 costs 10, and
		// its best scores are not loaded.
		for (byte i = 1; i < levelCount; i++) {
			if (PlayerPrefs.GetInt("levelUnlocked" + i.ToString()) == 1) {
				pkflightData.levels[ i ].unlocked = true;
				pkflightData.levels[ i ].bestScore = PlayerPrefs.GetInt("bestScoreLevel" + i.ToString());
				pkflightData.levels[ i ].bestScoreEndless = PlayerPrefs.GetInt("endlessBestScoreLevel" + i.ToString());
			} else {
				pkflightData.levels[ i ].priceInStars = i * 2;
			}
		}
	}

	void getDeviceInfo ()
	{
		// The original size is stored before SetResolution changes it.
		pkflightData.currentDevice.defaultScreenWidth = Screen.width;
		pkflightData.currentDevice.defaultScreenHeight = Screen.height;

		float x = Screen.width;
		float y = Screen.height;
		// The ratio is height over width. The checks run in order and the last match wins: 0.52
		// matches 9/16 and then 9/18, so it ends as "9/18". A ratio outside every range leaves the
		// label unchanged.
		if (y / x < 0.63f && y / x > 0.62f) {
			pkflightData.currentDevice.aspectRatio = "10/16";
		}
		if (y / x < 0.67f && y / x > 0.64f) {
			pkflightData.currentDevice.aspectRatio = "2/3";
		}
		if (y / x < 0.8f && y / x > 0.7f) {
			pkflightData.currentDevice.aspectRatio = "3/4";
		}
		if (y / x < 0.61f && y / x > 0.5f) {
			pkflightData.currentDevice.aspectRatio = "9/16";
		}
		if (y / x < 0.55f && y / x > 0.44f) {
			pkflightData.currentDevice.aspectRatio = "9/18";
		}

		// Scales to 80% on each axis in full screen, so 1920x1080 becomes 1536x864.
		Screen.SetResolution((int)(Screen.width * 0.8f), (int)(Screen.height * 0.8f), true);
		// On the first run, low graphics quality is saved and applied.
		if (!firstTimeInGame) {
			PlayerPrefs.SetInt("firstTimeInGame", 1);
			firstTimeInGame = true;
			PlayerPrefs.SetInt("isQualityLow", 1);
			pkflightData.gameSettings.graphicQuality = "low";
		}
	}

	public static void getQuestData ()
	{
		// Three quest slots per level. Slot 0 gets no type or target here; slots 1 and 2 do,
		// except that type 4 entries have no questEnd.
		pkflightData.quests = new quest[ levelCount, 3 ];
		pkflightData.quests[0, 1].questType = 1;
		pkflightData.quests[0, 1].questEnd = 2;
		pkflightData.quests[0, 2].questType = 4;

		pkflightData.quests[1, 1].questType = 1;
		pkflightData.quests[1, 1].questEnd = 3;
		pkflightData.quests[1, 2].questType = 2;
		pkflightData.quests[1, 2].questEnd = 3500;

		pkflightData.quests[2, 1].questType = 2;
		pkflightData.quests[2, 1].questEnd = 4000;
		pkflightData.quests[2, 2].questType = 4;

		pkflightData.quests[3, 1].questType = 1;
		pkflightData.quests[3, 1].questEnd = 3;
		pkflightData.quests[3, 2].questType = 4;

		pkflightData.quests[4, 1].questType = 1;
		pkflightData.quests[4, 1].questEnd = 2;
		pkflightData.quests[4, 2].questType = 2;
		pkflightData.quests[4, 2].questEnd = 4000;

		pkflightData.quests[5, 1].questType = 1;
		pkflightData.quests[5, 1].questEnd = 2;
		pkflightData.quests[5, 2].questType = 2;
		pkflightData.quests[5, 2].questEnd = 5000;

		pkflightData.quests[6, 1].questType = 1;
		pkflightData.quests[6, 1].questEnd = 2;
		pkflightData.quests[6, 2].questType = 4;

		pkflightData.quests[7, 1].questType = 1;
		pkflightData.quests[7, 1].questEnd = 3;
		pkflightData.quests[7, 2].questType = 4;

		// starCount is reset before recounting, so calling this static method again does not
		// double the total.
		pkflightData.statistics.starCount = 0;
		for (byte i = 0; i < levelCount; i++) {
			for (byte j = 0; j < 3; j++) {
				// The key joins level and slot, so level 1 slot 2 reads "quests12". Each completed
				// quest adds one star, and a completed slot 0 has its type set to 0.
				if (PlayerPrefs.GetInt("quests" + i.ToString() + j.ToString()) == 1) {
					pkflightData.quests[ i, j ].complete = true;
					pkflightData.statistics.starCount += 1;
					if (j == 0) {
						pkflightData.quests[ i, j ].questType = 0;
					}
				}
			}
		}
	}
}
