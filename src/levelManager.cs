/*
 * Runs one level of a flip-and-land game. It spawns the hero from a template, places it at one of
 * the level's start positions, and passes button input to the hero's flip and jump handlers. It
 * scores landings, tracks lives, and shows the result, experience and quest screens. Awake and
 * Start load settings, per-position data and the hero template, then call setHero. Outside calls
 * to succesCall or fall arm timers that Update later consumes, either respawning through setHero
 * or ending the run. Static fields such as currentHeroClass, cameraTransform, the trick names and
 * angleHero are shared with other scripts and must match the live hero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Level controller for the scene. Start publishes it as the static levelClass, and each spawn puts
/// the live hero in currentHeroClass, so other scripts can reach both.
/// </summary>
public class levelManager : MonoBehaviour {
    /// <summary>
    /// These six-slot arrays are placeholders. Start replaces them with the arrays held by the
    /// modification component, and they are always indexed by currentPosition.
    /// </summary>
    private bool[] isHandBurLevel = new bool[6];
    private Vector3[] levelPosition = new Vector3[6];
    private float[] levelRotation = new float[6];

    /// <summary>
    /// Per-position landing markers. A landing counts when the collider's x falls between the min
    /// and max marker x values (with 0.15 slack on each side) and its y is below the max marker's y
    /// plus 1.
    /// </summary>
    private GameObject[] minSucDot = new GameObject[6];
    private GameObject[] maxSucDot = new GameObject[6];
    /// <summary>
    /// Index 0 is shown when angleHero is 0 and index 1 when it is 180.
    /// </summary>
    public Sprite[] swapAngleSpr = new Sprite[2];
    /// <summary>
    /// Index 0 is the "none" image for the second trick; indexes 1 to 5 show trick states 0 to 4,
    /// from basicGroup to twist.
    /// </summary>
    public Sprite[] trickSprite = new Sprite[5];

	/// <summary>
	/// Names of the selected tricks: one of basicGroup, blansh, open, pike, twist, or "none". Start
	/// resets them to basicGroup and none, and setHero copies both onto each new hero.
	/// </summary>
	private static string firstTrick = string.Empty, twoTrick = " ";
    private GameObject heroDefault;
    public GameObject replayButGame;
    public Text sucText;
    public GameObject hearthIcon;

    public GameObject levelPanel;
    private bool levelUpVisible;
    public Image sliderLevel;
    public Text textLevel, textSliderLevel, textExpPoints;
    /// <summary>
    /// Fixed world position the camera returns to on every setHero call.
    /// </summary>
    Vector3 startVectorCamera = new Vector3(84.57f, 11.97f, 8.12f);
    /// <summary>
    /// Experience awarded on completing the level; it is kept so its "+ N" text can be shown on the
    /// slider.
    /// </summary>
    private int exp;

    public Image hideScreen;
    /// <summary>
    /// Set by home(); Update then fades hideScreen in and loads scene 0.
    /// </summary>
    private bool goHome;

    /// <summary>
    /// Replaced on each setHero call with the gameManager of the newly spawned hero; the input
    /// handlers check it for null before forwarding.
    /// </summary>
    public static gameManager currentHeroClass;
    public static Transform cameraTransform;

    private Transform tazHero, tazHeroRagdoll;
    GameObject hero, ragdoll;
    /// <summary>
    /// Offset that LateUpdate adds to the tracked body transform to place the camera.
    /// </summary>
    public static Vector3 distanceCamera;

    /// <summary>
    /// Total for the run, built up by succesCall and reset to 0 by retryLevel.
    /// </summary>
    public int score;
    /// <summary>
    /// heightPos is worked out in succesCall; qualityLanding and flipCount are only read there, as
    /// score terms.
    /// </summary>
    public float heightPos;
    public byte flipCount;
    public float qualityLanding;
    public Text scoreGameTxt, livesGameTxt, currentScoreGameTxt, flipCountGameTxt;
    /// <summary>
    /// positionCount comes from the modification component. tryCount is the lives counter:
    /// retryLevel sets it to 3 and fall lowers it.
    /// </summary>
    public byte positionCount, tryCount;
    /// <summary>
    /// Index of the active start position. Successes advance it, or pick it at random in endless
    /// mode, and continuePos wraps it.
    /// </summary>
    private byte currentPosition;
    /// <summary>
    /// Both timers share the single timer field: the success wait lasts 2 seconds and the fall wait
    /// lasts 3.
    /// </summary>
    private bool timerSuccesOn;
    private float timer;
    private bool timerFallOn;

    /// <summary>
    /// Holds either 0 or 180 and is toggled by swapAngleHero; setHero overrides it on hand-bar
    /// positions.
    /// </summary>
    public static float angleHero;
	public static bool isFrontFlip;
    public Image swapAngleRend;
    /// <summary>
    /// Holds +1 or -1 and is negated on every angle swap; setHero passes it on, inverted for
    /// positions with a level rotation under 179.
    /// </summary>
    public static int sideRotate;

    public Image swapFirstRend, swapTwoRend, swapFrontBackRend;
    public Sprite[] frontbackSprites = new Sprite[2];

    public GameObject fallPanel;

    public GameObject gamePanel;
    public GameObject sucPanel;
    public Text scoreSuc, bestScoreSuc;

    /// <summary>
    /// Row index into the levels array and the quests table for best scores and quests.
    /// </summary>
    public static byte currentLevel;
    /// <summary>
    /// In free mode nothing is scored, lives and score are hidden, and the next and back buttons
    /// let the player pick a position.
    /// </summary>
    public static bool isFreeMode;
    public GameObject nextBut, backBut;
    public CanvasScaler mainCanvas;
    public Transform homeBut;

    /// <summary>
    /// Rotation captured in Start, restored together with startVectorCamera on each respawn.
    /// </summary>
    private Quaternion startRotCamera;
    public static levelManager levelClass;

    private modification modClass;

    public GameObject tutorialPanel;
    public GameObject touchScreen;
    public GameObject tutorialDescriptionPanel;
    public Text tutorialDescriptionTxt;
    public Text tutorialTxt;
    public static bool setTutorial;
    public static bool isReplay;
    public static bool isEndless;
    /// <summary>
    /// Quest stars and texts. Update pulses a star between scale 3 and 3.7 when its quest becomes
    /// complete during this run.
    /// </summary>
    public Image[] starQuest = new Image[3];
    public Text[] txtQuest = new Text[3];
    private bool[] starEffect = new bool[3];
    private bool[] starEffectOff = new bool[3];
    private float speedStarEffect = 4f;
    public GameObject replayBut;
    /// <summary>
    /// Per-session counts checked by quest types 1 and 3 when the level finishes; succesCall
    /// increments them.
    /// </summary>
    private byte doubleFlipCount;
    private byte tripleFlipCount;

    public buttonpro firstFlipMainBut;
    public buttonpro twoFlipMainBut;
    public buttonpro jumpMainBut;

    public GameObject jumpHelperObj;
    public Light directionLight;

    public bool inTutorial;
    /// <summary>
    /// Slider target as a fraction of the cap of the level the character had before the award. A
    /// value above 1 means a level up, and each time the bar wraps the target drops by 1.
    /// </summary>
    private float stepAmount;
    /// <summary>
    /// startLevelUpVis marks the 4-second hold before the level panel gives way to the success
    /// panel; timerLvlUp counts that hold.
    /// </summary>
    private bool startLevelUpVis;
    private float timerLvlUp;
    private bool starEffectOn;
    private byte currentPositionTutorial;
    public GameObject tutorialTouch;

    /// <summary>
    /// Needs both a hero and a recorder. It hides the gameplay UI and disables the hero's animator,
    /// then hands the hero's transformPart to flipRecorder to play the last recorded flip.
    /// </summary>
    public void replay() {
		if (currentHeroClass && flipRecorder.instance) {
            isReplay = true;
			replayBut.SetActive(false);
			touchScreen.SetActive(false);
			replayButGame.SetActive(false);
			currentHeroClass.heroAnimator.enabled = false;

			gamePanel.SetActive(false);
            flipRecorder.instance.showRecordedFlip(currentHeroClass.transformPart);
        }
    }

	/// <summary>
	/// Undoes the UI changes made by replay and spawns a fresh hero, whose animator is enabled
	/// again, through setHero.
	/// </summary>
	public void showRecordedFlipStop(){
		isReplay = false;
		gamePanel.SetActive(true);
		touchScreen.SetActive(true);
		replayBut.SetActive(true);
		setHero();
	}

    /// <summary>
    /// Maps the first trick name to flip index 0 to 4 for the hero. "none" or any other name sends
    /// nothing. With a live hero, the jump helper is advanced to step 2 whatever the trick.
    /// </summary>
    public void setFirstTrickState(bool touchUp){
		if(currentHeroClass != null){
			switch(firstTrick){
			case "basicGroup":
				currentHeroClass.setFlipState(touchUp, 0);
				break;
			case "blansh":
				currentHeroClass.setFlipState(touchUp, 1);
				break;
			case "open":
				currentHeroClass.setFlipState(touchUp, 2);
				break;
			case "pike":
				currentHeroClass.setFlipState(touchUp, 3);
				break;
			case "twist":
				currentHeroClass.setFlipState(touchUp, 4);
				break;
			}

            if(jumpHelper.instance != null){
                jumpHelper.instance.setHelpStep(2);
            }
		}
    }

    /// <summary>
    /// Same mapping as setFirstTrickState for the second trick. When twoTrick is "none", pressing
    /// the second button has no effect on the hero.
    /// </summary>
    public void setTwoTrickState(bool touchUp){
		if(currentHeroClass != null){
			switch(twoTrick){
			case "basicGroup":
				currentHeroClass.setFlipState(touchUp, 0);
				break;
			case "blansh":
				currentHeroClass.setFlipState(touchUp, 1);
				break;
			case "open":
				currentHeroClass.setFlipState(touchUp, 2);
				break;
			case "pike":
				currentHeroClass.setFlipState(touchUp, 3);
				break;
			case "twist":
				currentHeroClass.setFlipState(touchUp, 4);
				break;
			}
		}
    }

    /// <summary>
    /// touchUp true marks the release of the jump button and false marks the press. On press
    /// outside the tutorial, the pre-jump selectors and navigation are hidden, the selected trick
    /// images are copied onto the two flip buttons, and recording starts. In the tutorial, both
    /// press and release only advance the helper to step 1.
    /// </summary>
    public void setJumpState(bool touchUp){
		if(currentHeroClass != null){
			currentHeroClass.setJump(touchUp);
		}

		// On release the jump button is hidden. On hand-bar spawns, frame resizing is switched off
		// for the recorder outside the tutorial.
		if(touchUp){
			jumpMainBut.gameObject.SetActive(false);

			if(!inTutorial){
				if (currentHeroClass.isHandBur){
					flipRecorder.instance.resizeFrames = false;
				}
			} else {
				if(jumpHelper.instance != null){
					jumpHelper.instance.setHelpStep(1);
				}
			}
		} else {
			if(!inTutorial){
				swapAngleRend.gameObject.SetActive(false);
				swapFirstRend.gameObject.SetActive(false);
				swapTwoRend.gameObject.SetActive(false);
				swapFrontBackRend.gameObject.SetActive(false);

				replayButGame.gameObject.SetActive(false);
				replayBut.SetActive(false);
				nextBut.SetActive(false);
				backBut.SetActive(false);
				homeBut.gameObject.SetActive(false);

				// The flip buttons take the current selector images, so each button shows the
				// trick it triggers.
				firstFlipMainBut.GetComponent<RectTransform>().GetChild(0).GetComponent<Image>().sprite = swapFirstRend.sprite;
				twoFlipMainBut.GetComponent<RectTransform>().GetChild(0).GetComponent<Image>().sprite = swapTwoRend.sprite;

				firstFlipMainBut.gameObject.SetActive(true);
				firstFlipMainBut.Active = true;
				twoFlipMainBut.gameObject.SetActive(true);
				// The second flip button is shown in every case but only responds when a second
				// trick is selected.
				if(twoTrick != "none"){
					twoFlipMainBut.Active = true;
				} else {
					twoFlipMainBut.Active = false;
				}

				// The recorder stores the camera's start pose and its offset from the hero's body.
				// For example, a camera at (84.57, 11.97, 8.12) with the body at (80, 10, 8) gives
				// a distance of (4.57, 1.97, 0.12).
				if(flipRecorder.instance && currentHeroClass != null){
					if(currentHeroClass.isHandBur){
						flipRecorder.instance.resizeFrames = true;
					} else {
						flipRecorder.instance.resizeFrames = false;
					}
					flipRecorder.instance.startVectorCamera = cameraTransform.position;
					flipRecorder.instance.startRotCamera = cameraTransform.rotation;
					flipRecorder.instance.cameraDistance = new Vector3(cameraTransform.position.x - currentHeroClass.tazHero.position.x,
						cameraTransform.position.y - currentHeroClass.tazHero.position.y, cameraTransform.position.z - currentHeroClass.tazHero.position.z);
					flipRecorder.instance.record(currentHeroClass.transformPart);
				}
			} else {
				if(jumpHelper.instance != null){
					jumpHelper.instance.setHelpStep(1);
				}
			}
		}
    }

	/// <summary>
	/// Runs before Start, so inTutorial is already set when Start's first setHero decides which
	/// controls to show. The completion flag is set at the start, so the tutorial only starts while
	/// the flag is still false.
	/// </summary>
	private void Awake(){
		if(!globalManager.pkflightData.statistics.tutorialCompleted){
			globalManager.pkflightData.statistics.tutorialCompleted = true;
			PlayerPrefs.SetInt("isTutorial2", 1);
			inTutorial = true;
			jumpMainBut.gameObject.SetActive(false);
			if(jumpHelperObj != null){
				jumpHelperObj.SetActive(true);
			}
		}
	}

    /// <summary>
    /// Draws the quest list, applies graphics and frame-rate settings, and resets the shared
    /// statics. It then loads the per-position data from the modification component on "Main
    /// Camera", loads the hero template for the current skin from Resources, and spawns the first
    /// hero.
    /// </summary>
    void Start () {
		if(menuManager.questsSettings){
			for(byte q = 0; q < 3; q++){
				// The quest table is indexed by currentLevel and a quest slot from 0 to 2.
				// Completed quests get an orange star whose blue channel is 0, and open quests a
				// faint white star whose blue is 1; Update relies on that blue value to spot
				// quests completed during this run.
				if(globalManager.pkflightData.quests[currentLevel, q].complete){
					starQuest[q].color = new Color(1f, 0.43f, 0f, 1f);
					txtQuest[q].color = new Color(txtQuest[q].color.r, txtQuest[q].color.g, txtQuest[q].color.b, 1f);
				} else {
					starQuest[q].color = new Color(1f, 1f, 1f, 0.16f);
					txtQuest[q].color = new Color(txtQuest[q].color.r, txtQuest[q].color.g, txtQuest[q].color.b, 0.5f);
				}

				// Quest types: 0 means pass, 1 means a number of double flips, 2 means a score
				// threshold, 3 means a number of triple flips, and 4 means finishing without
				// falling. Any other type leaves the text unchanged.
				switch(globalManager.pkflightData.quests[currentLevel, q].questType){
				case 0:
					txtQuest[q].text = "Pass the level";
					break;
				case 1:
					txtQuest[q].text = "Complete " + globalManager.pkflightData.quests[currentLevel, q].questEnd.ToString() + " double flips";
					break;
				case 2:
					txtQuest[q].text = "Score more than " + globalManager.pkflightData.quests[currentLevel, q].questEnd.ToString() + " points";
					break;
				case 3:
					txtQuest[q].text = "Complete " + globalManager.pkflightData.quests[currentLevel, q].questEnd.ToString() + " triple flips";
					break;
				case 4:
					txtQuest[q].text = "Pass the level without falling";
					break;
				}
			}
		}

		if(globalManager.pkflightData != null){
			if(globalManager.pkflightData.gameSettings.graphicQuality == "low"){
				// On low quality, the scene light named "Directional Light" loses its shadows and
				// is forced to per-vertex lighting, with intensity raised to 1.5.
				directionLight = GameObject.Find("Directional Light").GetComponent<Light>();
				directionLight.shadows = LightShadows.None;
				directionLight.renderMode = LightRenderMode.ForceVertex;
				directionLight.intensity = 1.5f;
			}

			if(globalManager.pkflightData.gameSettings.batterySavingMode){
				Application.targetFrameRate = 30;
			} else {
				Application.targetFrameRate = 60;
			}
		}

        // The flip buttons stay hidden until the jump button is pressed.
        firstFlipMainBut.gameObject.SetActive(false);
        twoFlipMainBut.gameObject.SetActive(false);

        isReplay = false;
        levelClass = this;
        angleHero = 0f;
        sideRotate = 0;
		isFrontFlip = false;
		// The shared statics are reset here because static values carry over between scene loads.
		firstTrick = "basicGroup";
		twoTrick = "none";
		sideRotate = -1;

		cameraTransform = GameObject.Find("Main Camera").transform;
		modClass = cameraTransform.gameObject.GetComponent<modification>();

		// From here on, these arrays and positionCount define the positions of this level.
		// currentPosition must stay below positionCount when it is used as an index.
		levelPosition = modClass.levelPosition;
		levelRotation = modClass.levelRotation;

		isHandBurLevel = modClass.isHandBur;
		minSucDot = modClass.minSucDot;
		maxSucDot = modClass.maxSucDot;
		positionCount = modClass.positionCount;
        
        startRotCamera = cameraTransform.rotation;
        // The template is instantiated once; each setHero call clones it to make the live hero.
        heroDefault = (GameObject) Instantiate(Resources.Load("hero" + globalManager.pkflightData.character.currentSkin));
        setHero();
    }

    /// <summary>
    /// Moves the first trick to the next unlocked trick in the order 0 to 4, skipping whichever
    /// trick is selected as the second. Example: first basicGroup (0), second none (5), unlock
    /// flags true,true,false,true,false; the first step reaches 1, which is unlocked, so blansh is
    /// picked and trickSprite[2] is shown.
    /// </summary>
    public void setFirstTrick(){
        audioEffects.effectOn(0);

        byte firstImageState = 0;

		switch(firstTrick){
		case "basicGroup":
			firstImageState = 0;
			break;
		case "blansh":
			firstImageState = 1;
			break;
		case "open":
			firstImageState = 2;
			break;
		case "pike":
			firstImageState = 3;
			break;
		case "twist":
			firstImageState = 4;
			break;
		case "none":
			firstImageState = 5;
			break;
		}

        byte twoImageState = 0;

		switch(twoTrick){
		case "basicGroup":
			twoImageState = 0;
			break;
		case "blansh":
			twoImageState = 1;
			break;
		case "open":
			twoImageState = 2;
			break;
		case "pike":
			twoImageState = 3;
			break;
		case "twist":
			twoImageState = 4;
			break;
		case "none":
			twoImageState = 5;
			break;
		}

        // The cycle has five states, so if no other trick is unlocked, five steps bring the first
        // trick back to where it started. A first value of "none" (5) wraps to 0 on the first
        // step.
        for(byte i = 0; i < 5; i++){
            if(firstImageState < 4){
                firstImageState++;
            } else {
                firstImageState = 0;
            }

            if(firstImageState != twoImageState){
                if(globalManager.pkflightData.character.trickUnlocked[firstImageState]){
                    break;
                }
            }
        }

		switch(firstImageState){
		case 0:
			currentHeroClass.firstTrick = "basicGroup";
			break;
		case 1:
			currentHeroClass.firstTrick = "blansh";
			break;
		case 2:
			currentHeroClass.firstTrick = "open";
			break;
		case 3:
			currentHeroClass.firstTrick = "pike";
			break;
		case 4:
			currentHeroClass.firstTrick = "twist";
			break;
		}
		// The choice is written to the hero first and then copied back to the static field, so
		// both stay the same.
		firstTrick = currentHeroClass.firstTrick;
        swapFirstRend.sprite = trickSprite[firstImageState + 1];
    }

    /// <summary>
    /// Moves the second trick through states 0 to 5, where 5 means none and is always accepted. It
    /// skips the trick selected as the first and any locked trick. Example: second twist (4) steps
    /// to 5, so it becomes none and trickSprite[0] is shown.
    /// </summary>
    public void setTwoTrick(){
        audioEffects.effectOn(0);

        byte firstImageState = 0;

		switch(firstTrick){
		case "basicGroup":
			firstImageState = 0;
			break;
		case "blansh":
			firstImageState = 1;
			break;
		case "open":
			firstImageState = 2;
			break;
		case "pike":
			firstImageState = 3;
			break;
		case "twist":
			firstImageState = 4;
			break;
		case "none":
			firstImageState = 5;
			break;
		}

        byte twoImageState = 0;

		switch(twoTrick){
		case "basicGroup":
			twoImageState = 0;
			break;
		case "blansh":
			twoImageState = 1;
			break;
		case "open":
			twoImageState = 2;
			break;
		case "pike":
			twoImageState = 3;
			break;
		case "twist":
			twoImageState = 4;
			break;
		case "none":
			twoImageState = 5;
			break;
		}

        // Six steps cover the whole cycle. Because state 5 ends the loop at once, the cycle always
        // stops at none before it can wrap back to 0 from a later trick.
        for(byte i = 0; i < 6; i++){
            if(twoImageState < 5){
                twoImageState++;
            } else {
                twoImageState = 0;
            }

            if(twoImageState != 5){
                if(firstImageState != twoImageState){
                    if(globalManager.pkflightData.character.trickUnlocked[twoImageState]){
                        break;
                    }
                }
            } else {
                break;
            }
        }

		switch(twoImageState){
		case 0:
			currentHeroClass.twoTrick = "basicGroup";
			break;
		case 1:
			currentHeroClass.twoTrick = "blansh";
			break;
		case 2:
			currentHeroClass.twoTrick = "open";
			break;
		case 3:
			currentHeroClass.twoTrick = "pike";
			break;
		case 4:
			currentHeroClass.twoTrick = "twist";
			break;
		case 5:
			currentHeroClass.twoTrick = "none";
			break;
		}
		twoTrick = currentHeroClass.twoTrick;

        if (twoImageState < 5){
            swapTwoRend.sprite = trickSprite[twoImageState + 1];
        } else {
            swapTwoRend.sprite = trickSprite[0];
        }
    }

    /// <summary>
    /// The ±1 tolerance treats any angle near 0 as "facing forward" and flips to 180; any other
    /// value returns to 0. sideRotate is negated on every swap, and the hero is respawned to apply
    /// the change.
    /// </summary>
    public void swapAngleHero(){
        audioEffects.effectOn(0);

        if(angleHero < 1f && angleHero > -1f){
            angleHero = 180f;
            sideRotate = -sideRotate;
            swapAngleRend.sprite = swapAngleSpr[1];
        } else {
            angleHero = 0f;
            sideRotate = -sideRotate;
            swapAngleRend.sprite = swapAngleSpr[0];
        }

        setHero();
    }


	/// <summary>
	/// Toggles the flip direction; sprite 0 is shown for front flips and sprite 1 for back flips.
	/// The hero is respawned with the new value.
	/// </summary>
	public void swapFrontBack(){
		audioEffects.effectOn(0);

		if(!isFrontFlip){
			isFrontFlip = true;
            swapFrontBackRend.sprite = frontbackSprites[0];
		} else {
			isFrontFlip = false;
            swapFrontBackRend.sprite = frontbackSprites[1];
		}

		setHero();
	}

    /// <summary>
    /// Central respawn. It stops any recording, resets the camera, sets the HUD for the mode, and
    /// replaces the old hero and ragdoll with a fresh clone. It then copies the selection statics
    /// onto the clone, sets its facing from the level rotation, places it at the current position,
    /// and shows the controls for the mode.
    /// </summary>
    private void setHero(){
		if(flipRecorder.instance.isRecording){
			flipRecorder.instance.stopRecording();
		}

		firstFlipMainBut.gameObject.SetActive(false);
		twoFlipMainBut.gameObject.SetActive(false);

        cameraTransform.position = startVectorCamera;
        cameraTransform.rotation = startRotCamera;

        hearthIcon.gameObject.SetActive(true);
        if(isFreeMode || inTutorial){
			scoreGameTxt.gameObject.SetActive(false);
			livesGameTxt.gameObject.SetActive(false);
            hearthIcon.gameObject.SetActive(false);

            if(jumpHelper.instance != null){
                jumpHelper.instance.resetHelper();
            }
        }
 
		currentScoreGameTxt.gameObject.SetActive(false);
		flipCountGameTxt.gameObject.SetActive(false);

        // The ragdoll is destroyed along with the hero because it was taken from the previous
        // hero's transformPartRagdoll.
        if(hero != null){
            Destroy(hero);
            Destroy(ragdoll);
        }

        hero = Instantiate(heroDefault);
		currentHeroClass = hero.GetComponent<gameManager>();
		
        // On hand-bar positions outside a replay, the shared statics are overwritten with angle 0
        // and sideRotate -1, so the player's angle choice is reset.
        if(isHandBurLevel[currentPosition] && !isReplay){
			currentHeroClass.isHandBur = true;

			angleHero = 0f;
			sideRotate = -1;
		}

        tazHero = currentHeroClass.tazHero;
        tazHeroRagdoll = currentHeroClass.transformPartRagdoll[1];
        ragdoll = currentHeroClass.transformPartRagdoll[0].gameObject;

        // The camera is parented to the new hero, and LateUpdate positions it every frame.
        cameraTransform.parent = hero.transform;

		currentHeroClass.firstTrick = firstTrick;
		currentHeroClass.twoTrick = twoTrick;
		currentHeroClass.sideRotate = sideRotate;
		currentHeroClass.isFrontFlip = isFrontFlip;

		// Facing rules. With a level rotation of 179 or more, sideHero is -1 and the angle is used
		// as is, or minus 180 on a hand bar, so 0 becomes -180. Below 179, sideHero is 1, 0 and
		// 180 swap, sideRotate is inverted, and hand bars force 0. Example: rotation 90 and
		// angleHero 0 give 180.
		if(isHandBurLevel[currentPosition]){
			currentHeroClass.angleHero = angleHero - 180f;
		} else {
			currentHeroClass.angleHero = angleHero;
		}

		if(levelRotation[currentPosition] < 179f){
            currentHeroClass.sideHero = 1;

			if(angleHero < 179f){
				currentHeroClass.angleHero = 180f;
			} else {
				currentHeroClass.angleHero = 0f;
			}

			currentHeroClass.sideRotate = -sideRotate;

			if(isHandBurLevel[currentPosition]){
				currentHeroClass.angleHero = 0f;
			}
		} else {
            currentHeroClass.sideHero = -1;
		}
		
		currentHeroClass.setAngleHero = levelRotation[currentPosition];
		currentHeroClass.startPositionHero = levelPosition[currentPosition];

        // Only the current position's min marker is shown, and none in free mode; the max markers
        // are not touched here.
        for(byte i = 0; i < positionCount; i++){
            if(i == currentPosition && !isFreeMode){
                minSucDot[i].SetActive(true);
            } else {
                minSucDot[i].SetActive(false);
            }
        }

        hero.SetActive(true);
        // Time runs 1.3 times faster for each spawn. Update's timers use Time.deltaTime, which
        // follows the time scale, so the 2 and 3 second waits last about 1.54 and 2.31 real
        // seconds.
        Time.timeScale = 1.3f;

		if(!inTutorial){
			swapAngleRend.gameObject.SetActive(true);
			swapFirstRend.gameObject.SetActive(true);
			swapTwoRend.gameObject.SetActive(true);
			swapFrontBackRend.gameObject.SetActive(true);

			replayButGame.SetActive(true);
			homeBut.gameObject.SetActive(true);

			jumpMainBut.gameObject.SetActive(true);
			jumpMainBut.Active = true;
		} else {
			swapAngleRend.gameObject.SetActive(false);
			swapFirstRend.gameObject.SetActive(false);
			swapTwoRend.gameObject.SetActive(false);
			swapFrontBackRend.gameObject.SetActive(false);

			replayButGame.SetActive(false);
			homeBut.gameObject.SetActive(false);
		}

        if(isFreeMode){
            nextBut.gameObject.SetActive(true);
            backBut.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Judges a landing. In scored play, a landing inside the current position's markers adds
    /// points, updates flip stats, advances the position and arms the success timer. A landing
    /// outside them arms the fall timer without costing a life. Free mode and replays always arm
    /// the success timer, and the tutorial finishes the helper instead.
    /// </summary>
    public void succesCall(){
        if(!isFreeMode && !isReplay && !inTutorial){
            if(currentHeroClass.rightPalecHero.GetComponent<BoxCollider>().bounds.center.x + 0.15f >= minSucDot[currentPosition].transform.position.x){
                if(currentHeroClass.rightPalecHero.GetComponent<BoxCollider>().bounds.center.x - 0.15f <= maxSucDot[currentPosition].transform.position.x){
                    if(currentHeroClass.rightPalecHero.GetComponent<BoxCollider>().bounds.center.y < maxSucDot[currentPosition].transform.position.y + 1f){
                        audioEffects.effectOn(2);

                        // heightPos is the drop from the start position to the min marker. For
                        // example, a start y of 12 and a marker y of 7 give 5.
                        heightPos = levelPosition[currentPosition].y - minSucDot[currentPosition].transform.position.y;
            
                        // Example: heightPos 5, qualityLanding 0.8 and flipCount 2 give 100 + 80 +
                        // 600 = 780 before the trick bonuses. Random.Range with ints excludes the
                        // upper bound, so basicGroup adds 150 to 174. A second trick of "none"
                        // adds nothing.
                        int currentScore = (int)Mathf.Round(heightPos * 20f + qualityLanding * 100f + flipCount * 300f);

                        switch(firstTrick){
                            case "basicGroup":
                                currentScore += Random.Range(150, 175);
                                break;
                            case "blansh":
                                currentScore += Random.Range(300, 325);
                                break;
                            case "open":
                                currentScore += Random.Range(450, 475);
                                break;
                            case "pike":
                                currentScore += Random.Range(560, 600);
                                break;
                            case "twist":
                                currentScore += Random.Range(750, 1000);
                                break;
                        }

                        switch(twoTrick){
                            case "basicGroup":
                                currentScore += Random.Range(150, 175);
                                break;
                            case "blansh":
                                currentScore += Random.Range(300, 325);
                                break;
                            case "open":
                                currentScore += Random.Range(450, 475);
                                break;
                            case "pike":
                                currentScore += Random.Range(560, 600);
                                break;
                            case "twist":
                                currentScore += Random.Range(560, 600);
                                break;
                        }

                        score += currentScore;
                        scoreGameTxt.text = score.ToString();
                        currentScoreGameTxt.text = "+" + currentScore.ToString() + " points";
                        currentScoreGameTxt.gameObject.SetActive(true);

						if(isHandBurLevel[currentPosition]){
							globalManager.pkflightData.statistics.horizontalBarSuccessCount++;
							PlayerPrefs.SetInt("horizontalBarSucces", globalManager.pkflightData.statistics.horizontalBarSuccessCount);
						}

                        // Only exactly 2 or 3 flips raise the session and stored double and triple
                        // counters that the quests check. Higher counts only show an "N Flip"
                        // label.
                        if (flipCount > 1){
                            if(flipCount == 2){
                                doubleFlipCount++;
                                flipCountGameTxt.text = "Double Flip";
								globalManager.pkflightData.statistics.doubleFlipCount++;
								PlayerPrefs.SetInt("doubleFlipCount", globalManager.pkflightData.statistics.doubleFlipCount);
                            }

                            if(flipCount == 3){
                                tripleFlipCount++;
                                flipCountGameTxt.text = "Triple Flip";
								globalManager.pkflightData.statistics.tripleFlipCount++;
								PlayerPrefs.SetInt("tripleFlipCount", globalManager.pkflightData.statistics.tripleFlipCount);
                            }

                            if(flipCount > 3){
                                flipCountGameTxt.text = flipCount + " Flip";
                            }

                            flipCountGameTxt.gameObject.SetActive(true);
                        }

                        // Endless mode picks any position from 0 to positionCount - 1. Otherwise
                        // the index moves forward, and once it reaches positionCount, Update
                        // treats the level as finished.
                        if(isEndless){
                            currentPosition = (byte)Random.Range(0, positionCount);
                        } else {
                            currentPosition++;
                        }

                        timerSuccesOn = true;
                        return;
                    }
                }
            }

            timerFallOn = true;
        } else {
            if(!inTutorial){
                timerSuccesOn = true;
            } else {
                if(jumpHelper.instance != null){
                    jumpHelper.instance.completeTutorial();
                }
            }
        }
    }

    /// <summary>
    /// Only scored play costs a life. tryCount is a byte, so losing a life at 0 wraps it to 255.
    /// The &lt; 4 tests here and in Update then fail, which is what ends the run. In every mode the
    /// fall timer is armed.
    /// </summary>
    public void fall(){
        if(!isFreeMode && !isReplay && !inTutorial){
            tryCount--;
            if(tryCount >= 0 && tryCount < 4){
                livesGameTxt.text = tryCount.ToString();
            }

            timerFallOn = true;
        } else {
            timerFallOn = true;
        }
    }

    /// <summary>
    /// End-of-run screen once the lives are gone. Endless runs show the success panel with the
    /// endless best score, saved under a per-level key, while other runs show the fall panel. The
    /// camera blur is turned on behind either panel.
    /// </summary>
    private void setFall(){
        audioEffects.effectOn(0);

        cameraTransform.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
        gamePanel.SetActive(false);

        if(isEndless){
            sucText.text = "Endless level completed";
            sucText.color = new Color(1f, 0f, 0.47f, 1f);

            if(score > globalManager.pkflightData.levels[currentLevel].bestScoreEndless){
                bestScoreSuc.text = "Best Score: " + score.ToString();
                globalManager.pkflightData.levels[currentLevel].bestScoreEndless = score;
                PlayerPrefs.SetInt("endlessBestScoreLevel" + currentLevel.ToString(), score);
            } else {
                bestScoreSuc.text = "Best Score: " + globalManager.pkflightData.levels[currentLevel].bestScoreEndless.ToString();
            }

            scoreSuc.text = "Score: " + score.ToString();
            sucPanel.SetActive(true);
        } else {
            fallPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Restarts the run with score 0, three lives and position 0. It removes the blur and panels
    /// before respawning.
    /// </summary>
    public void retryLevel(){
		isReplay = false;
		score = 0;
        tryCount = 3;
        currentPosition = 0;
		scoreGameTxt.text = "0";
		livesGameTxt.text = tryCount.ToString();

		cameraTransform.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
		sucPanel.SetActive(false);
		fallPanel.SetActive(false);
        gamePanel.SetActive(true);
        setHero();
    }

    /// <summary>
    /// Only starts the fade; Update loads scene 0 once hideScreen is fully opaque.
    /// </summary>
    public void home(){
        audioEffects.effectOn(0);

        hideScreen.gameObject.SetActive(true);
        goHome = true;
    }

    /// <summary>
    /// Update runs several independent sequences: the star pulse, the experience panel, the home
    /// fade, and the success and fall timers. Both timers share the single timer field.
    /// </summary>
    void Update(){
        // Each flagged star grows at 4 units per second until scale 3.7, then shrinks back to 3.
        // When no star is growing or shrinking, control returns to the level panel for its
        // 4-second hold.
        if(starEffectOn){
            if(starEffect[0]){
                if(starQuest[0].gameObject.transform.localScale.x < 3.7f){
                    starQuest[0].gameObject.transform.localScale += new Vector3 (speedStarEffect * Time.deltaTime, speedStarEffect * Time.deltaTime);       
                } else {
                    starEffect[0] = false;
                    starEffectOff[0] = true;
                }
            }
            if(starEffectOff[0]){
                if(starQuest[0].gameObject.transform.localScale.x > 3f){
                    starQuest[0].gameObject.transform.localScale -= new Vector3 (speedStarEffect * Time.deltaTime, speedStarEffect * Time.deltaTime);   
                } else {
                    starEffectOff[0] = false;
                }
            }

            if(starEffect[1]){
                if(starQuest[1].gameObject.transform.localScale.x < 3.7f){
                    starQuest[1].gameObject.transform.localScale += new Vector3 (speedStarEffect * Time.deltaTime, speedStarEffect * Time.deltaTime);       
                } else {
                    starEffect[1] = false;
                    starEffectOff[1] = true;
                }
            }
            if(starEffectOff[1]){
                if(starQuest[1].gameObject.transform.localScale.x > 3f){
                    starQuest[1].gameObject.transform.localScale -= new Vector3 (speedStarEffect * Time.deltaTime, speedStarEffect * Time.deltaTime);   
                } else {
                    starEffectOff[1] = false;
                }
            }

            if(starEffect[2]){
                if(starQuest[2].gameObject.transform.localScale.x < 3.7f){
                    starQuest[2].gameObject.transform.localScale += new Vector3 (speedStarEffect * Time.deltaTime, speedStarEffect * Time.deltaTime);       
                } else {
                    starEffect[2] = false;
                    starEffectOff[2] = true;
                }
            }
            if(starEffectOff[2]){
                if(starQuest[2].gameObject.transform.localScale.x > 3f){
                    starQuest[2].gameObject.transform.localScale -= new Vector3 (speedStarEffect * Time.deltaTime, speedStarEffect * Time.deltaTime);   
                } else {
                    starEffectOff[2] = false;
                }
            }

            if(!starEffect[0] && !starEffect[1] && !starEffect[2] && !starEffectOff[0] && !starEffectOff[1] && !starEffectOff[2]){
                starEffectOn = false;

                startLevelUpVis = true;
                levelUpVisible = true;
            }
        }

        if(levelUpVisible){
            // Hold phase: after 4 seconds the level panel closes and the success panel opens.
            if(startLevelUpVis){
                if(timerLvlUp < 4f){
                    timerLvlUp += Time.deltaTime;
                } else {
                    timerLvlUp = 0f;

                    startLevelUpVis = false;
                    levelUpVisible = false;
                    sucPanel.SetActive(true);
                    levelPanel.SetActive(false);
                }
            } else {
                // Fill phase: the bar grows at 0.3 per second toward stepAmount. Example: 200 of
                // 250 exp plus an award of 300 gives stepAmount 2.0. When the bar reaches 1, it
                // restarts at 0, the texts show the already-updated level, and stepAmount drops by
                // 1.
                if (sliderLevel.fillAmount < stepAmount && !startLevelUpVis){
                    if(sliderLevel.fillAmount < 1f){
                        sliderLevel.fillAmount += Time.deltaTime * 0.3f;
                    } else {
                        sliderLevel.fillAmount = 0f;

                        textLevel.text = "Level " + globalManager.pkflightData.character.level;
                        textSliderLevel.text = globalManager.pkflightData.character.expPoints + "/" + (globalManager.pkflightData.character.level * 250);
                        textExpPoints.text = "Experience points: " + globalManager.pkflightData.character.skillPoints;

                        stepAmount --;
                    }
                } else {
                    textSliderLevel.text = globalManager.pkflightData.character.expPoints + "/" + (globalManager.pkflightData.character.level * 250);
                    
                    // After filling, the quest list is redrawn. A complete quest whose star is
                    // still white (blue above 0.99) was completed by this run, so its star is
                    // flagged to pulse.
                    if(menuManager.questsSettings){     
                        for(byte i = 0; i < 3; i++){
                            if(globalManager.pkflightData.quests[currentLevel, i].complete){
                                if(starQuest[i].color.b > 0.99f){
                                    starEffect[i] = true;
                                }

                                starQuest[i].color = new Color(1f, 0.43f, 0f, 1f);
                                txtQuest[i].color = new Color(txtQuest[i].color.r, txtQuest[i].color.g, txtQuest[i].color.b, 1f);
                            } else {
                                starQuest[i].color = new Color(1f, 1f, 1f, 0.16f);
                                txtQuest[i].color = new Color(txtQuest[i].color.r, txtQuest[i].color.g, txtQuest[i].color.b, 0.5f);
                            }

                            switch(globalManager.pkflightData.quests[currentLevel, i].questType){
                            case 0:
                                txtQuest[i].text = "Pass the level";
                                break;
                            case 1:
                                txtQuest[i].text = "Complete " + globalManager.pkflightData.quests[currentLevel, i].questEnd + " double flips";
                                break;
                            case 2:
                                txtQuest[i].text = "Score more than " + globalManager.pkflightData.quests[currentLevel, i].questEnd + " points";
                                break;
                            case 3:
                                txtQuest[i].text = "Complete " + globalManager.pkflightData.quests[currentLevel, i].questEnd + " triple flips";
                                break;
                            case 4:
                                txtQuest[i].text = "Pass the level without falling";
                                break;
                            }
                        }
                    }
                    
                    // If any star pulses, the level panel pauses while the pulse runs, and the
                    // hold phase starts afterwards; otherwise the hold starts at once.
                    if(starEffect[0] || starEffect[1] || starEffect[2]){
                        starEffectOn = true;
                        levelUpVisible = false;
                    } else {
                        startLevelUpVis = true;
                    }
                }
            }
        }

        if(goHome){
            // Alpha rises by 2 per scaled second; once it reaches 0.999 it is clamped to 1 and
            // scene index 0 is loaded.
            if(hideScreen.color.a < 0.999f){
                hideScreen.color = new Color (hideScreen.color.r, hideScreen.color.g, hideScreen.color.b, hideScreen.color.a + Time.deltaTime * 2f);
            } else {
                hideScreen.color = new Color (hideScreen.color.r, hideScreen.color.g, hideScreen.color.b, 1f);

                goHome = false;
                SceneManager.LoadScene(0);
            }
        }

        if(timerSuccesOn){
            // After 2 seconds, the run goes on while positions remain, and always in endless or
            // tutorial mode. Otherwise the level is finished and the results and experience are
            // shown.
            if(timer < 2f){
                timer += Time.deltaTime;
            } else {
                if(currentPosition < positionCount || isEndless || inTutorial){
                    timer = 0f;
                    timerSuccesOn = false;

                    // Ending a replay here restores the score, lives and touch input that the
                    // replay UI hid.
                    if(isReplay){
                        isReplay = false;

                        scoreGameTxt.text = score.ToString();
                        scoreGameTxt.gameObject.SetActive(true);
                        livesGameTxt.gameObject.SetActive(true);
                        touchScreen.SetActive(true);
                    }
					replayBut.SetActive(true);

                    setHero();
                } else {
					audioEffects.effectOn(0);

					isReplay = false;
                    timer = 0f;
                    timerSuccesOn = false;

                    cameraTransform.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
                    gamePanel.SetActive(false);

                    // The per-level best score is kept in memory and in PlayerPrefs under a key
                    // ending in the level number. Quest type 2 below checks this stored best
                    // rather than the score of this run.
                    if(score > globalManager.pkflightData.levels[currentLevel].bestScore){
                        bestScoreSuc.text = "Best Score: " + score.ToString();
                        globalManager.pkflightData.levels[currentLevel].bestScore = score;
                        PlayerPrefs.SetInt("bestScoreLevel" + currentLevel.ToString(), score);
                    } else {
                        bestScoreSuc.text = "Best Score: " + globalManager.pkflightData.levels[currentLevel].bestScore.ToString();
                    }

                    scoreSuc.text = "Score: " + score.ToString();

                    // The slider starts at the current fraction: for example, 100 exp at level 2
                    // is 100 / 500 = 0.2.
                    sliderLevel.fillAmount = globalManager.pkflightData.character.expPoints / (globalManager.pkflightData.character.level * 250f);
                    textLevel.text = "Level " + globalManager.pkflightData.character.level;
                    textExpPoints.text = "Experience points: " + globalManager.pkflightData.character.skillPoints;

                    // The award is 250 to 349. If expPoints starts below its cap, one award can
                    // raise at most one level, because the award is under 350 and every later cap
                    // is at least 500. On a level up the cap is subtracted and two skill points
                    // are added.
                    exp = Random.Range(250, 350);
                    stepAmount = (globalManager.pkflightData.character.expPoints + exp) / (globalManager.pkflightData.character.level * 250f);
                    globalManager.pkflightData.character.expPoints += exp;
                    PlayerPrefs.SetInt("characterExpPoints", globalManager.pkflightData.character.expPoints);

                    if(globalManager.pkflightData.character.expPoints >= globalManager.pkflightData.character.level * 250){
                        globalManager.pkflightData.character.expPoints = globalManager.pkflightData.character.expPoints - (globalManager.pkflightData.character.level * 250);
                        PlayerPrefs.SetInt("characterExpPoints", globalManager.pkflightData.character.expPoints);

                        globalManager.pkflightData.character.level = globalManager.pkflightData.character.level + 1;
                        PlayerPrefs.SetInt("characterLevel", globalManager.pkflightData.character.level);

                        globalManager.pkflightData.character.skillPoints = globalManager.pkflightData.character.skillPoints + 2;
                        PlayerPrefs.SetInt("expPoints", globalManager.pkflightData.character.skillPoints);
                    }

                    // Checks all three quest slots. Type 0 always completes, types 1 and 3 compare
                    // this session's double and triple counts, type 2 compares the best score, and
                    // type 4 needs all three lives left. Completion is stored under "quests"
                    // followed by the level and slot, for example quests21.
                    for(byte i = 0; i < 3; i++){
                        switch(globalManager.pkflightData.quests[currentLevel, i].questType){
                        case 0:
                            PlayerPrefs.SetInt("quests" + currentLevel + i, 1);
                            globalManager.pkflightData.quests[currentLevel, i].complete = true;
                            break;
                        case 1:
                            if(doubleFlipCount >= globalManager.pkflightData.quests[currentLevel, i].questEnd){
                                PlayerPrefs.SetInt("quests" + currentLevel + i, 1);
                                globalManager.pkflightData.quests[currentLevel, i].complete = true;
                            }
                            break;
                        case 2:
                            if(globalManager.pkflightData.levels[currentLevel].bestScore >= globalManager.pkflightData.quests[currentLevel, i].questEnd){
                                PlayerPrefs.SetInt("quests" + currentLevel + i, 1);
                                globalManager.pkflightData.quests[currentLevel, i].complete = true;
                            }
                            break;
                        case 3:
                            if(tripleFlipCount >= globalManager.pkflightData.quests[currentLevel, i].questEnd){
                                PlayerPrefs.SetInt("quests" + currentLevel + i, 1);
                                globalManager.pkflightData.quests[currentLevel, i].complete = true;
                            }
                            break;
                        case 4:
                            if(tryCount == 3){
                                PlayerPrefs.SetInt("quests" + currentLevel + i, 1);
                                globalManager.pkflightData.quests[currentLevel, i].complete = true;
                            }
                            break;
                        }
                    }

                    // The slider text first shows the award, such as "+ 300". The fill phase
                    // replaces it with the exp/cap text.
                    textSliderLevel.text = "+ " + exp;

                    levelPanel.SetActive(true);
                    levelUpVisible = true;
                }
            }
        }

        if(timerFallOn){
            // After 3 seconds, lives 0 to 3 respawn the hero at the same position. Outside replays
            // the fall is counted, and the replay button returns outside the tutorial. A wrapped
            // count of 255 ends the run through setFall.
            if(timer < 3f){
                timer += Time.deltaTime;
            } else {
                if(tryCount >= 0 && tryCount < 4){
                    timer = 0f;
                    timerFallOn = false;

                    if(isReplay){
                        isReplay = false;

                        scoreGameTxt.text = score.ToString();
                        scoreGameTxt.gameObject.SetActive(true);
                        livesGameTxt.gameObject.SetActive(true);
                        touchScreen.SetActive(true);
                    } else {
						if(globalManager.pkflightData != null){
							globalManager.pkflightData.statistics.fallCount = globalManager.pkflightData.statistics.fallCount + 1;
							PlayerPrefs.SetInt("fallCount", globalManager.pkflightData.statistics.fallCount);
						}

						if(!inTutorial){
							replayBut.SetActive(true);
						}
                    }

                    setHero();
                    return;
                } else {
                    timer = 0f;
                    timerFallOn = false;

                    if(isReplay){
                        isReplay = false;

                        scoreGameTxt.text = score.ToString();
                        scoreGameTxt.gameObject.SetActive(true);
                        livesGameTxt.gameObject.SetActive(true);
                        touchScreen.SetActive(true);
                    } else {
                        globalManager.pkflightData.statistics.fallCount = globalManager.pkflightData.statistics.fallCount + 1;
                        PlayerPrefs.SetInt("fallCount", globalManager.pkflightData.statistics.fallCount);
                    }

                    setFall();
                }
            }
        }
    }

    /// <summary>
    /// Runs after every Update of the frame, so the camera follows positions from this frame. It
    /// follows tazHero while the hero has not failed and the ragdoll's transform once it has.
    /// </summary>
    void LateUpdate(){
        if(!currentHeroClass.fail){
            cameraTransform.position = new Vector3(tazHero.position.x + distanceCamera.x, tazHero.position.y + distanceCamera.y, tazHero.position.z + distanceCamera.z);
        } else {
            cameraTransform.position = new Vector3(tazHeroRagdoll.position.x + distanceCamera.x, tazHeroRagdoll.position.y + distanceCamera.y, tazHeroRagdoll.position.z + distanceCamera.z);
        }
    }

    /// <summary>
    /// Moves to the next position (true) or the previous one (false) and wraps at both ends. With
    /// positionCount 4, going forward from 3 gives 0 and going back from 0 gives 3. The hero is
    /// then respawned there.
    /// </summary>
    public void continuePos(bool sidePos){
        audioEffects.effectOn(0);

        if(sidePos){
            if(currentPosition < positionCount - 1){
                currentPosition = (byte)(currentPosition + 1);
            } else {
                currentPosition = 0;
            }

            setHero();
        } else {
            if(currentPosition > 0){
                currentPosition = (byte)(currentPosition - 1);
            } else {
                currentPosition = (byte)(positionCount - 1);
            }

            setHero();
        }
    }
}
