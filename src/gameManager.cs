/*
 * Drives one hero's jump-and-flip attempt. A press (setJump(false)) starts a wind-up animation, a
 * release (setJump(true)) launches the tazHero rigidbody with impulse force and torque, and trick
 * buttons (setFlipState) set angular velocity and animator bools while airborne. Update shifts the
 * body so rightStopaHero stays at a stored anchor while preparation animations play, counts flips
 * and runs the half-turn twist. FixedUpdate counts physics steps before flight begins and before
 * queued tricks run. Landing ends in onHandOn, which freezes the body and reports success to
 * levelManager or calls ragdollOn, which copies the pose onto a separate ragdoll and reports a
 * fall.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using pkflightdll;

public class gameManager : MonoBehaviour
{
	public float flipSpeed;

	/// <summary>
	/// 50 matches no trick, so the clearing switch in doFlip turns no animator bool off; the
	/// release branch of setFlipState sets it back to 50.
	/// </summary>
	[ HideInInspector ]
	public int currentFlip = 50;

	public Animator heroAnimator;

	/// <summary>
	/// Grows by a factor of (1 + 3 * deltaTime) on every frame of the lean, so the lean speeds up
	/// over time.
	/// </summary>
	private float speedRotate = 1.1f;

	/// <summary>
	/// -1 means no trick is queued. A trick pressed before flight is stored here and run by
	/// FixedUpdate once letFly ends.
	/// </summary>
	private int numberTrickAfterJump = -1;

	/// <summary>
	/// Trick pressed during a twist, run by Update when the current half-turn finishes; -1 means
	/// none.
	/// </summary>
	private int numberTrickAfterTwist = -1;

	public Transform tazHero;

	public Transform headHero;

	public Transform rightPalecHero;

	public Transform rightStopaHero;

	public Rigidbody rigidbodyTaz;

	public float targetOnGandY;

	/// <summary>
	/// ragdollOn walks 11 rigidbodies and 21 transforms by index, so these arrays need at least
	/// those lengths, and transformPartRagdoll[i] must match transformPart[i].
	/// </summary>
	public Rigidbody[ ] rigidbodyPartRagdoll = new Rigidbody[ 11 ];

	public Transform[ ] transformPartRagdoll = new Transform[ 21 ];

	public Transform[ ] transformPart = new Transform[ 21 ];

	/// <summary>
	/// Lean pivot taken at press or release; see the rotatePos branch of Update.
	/// </summary>
	private Vector3 prevRightPalecVec;

	/// <summary>
	/// Foot anchor: Update moves tazHero by however far rightStopaHero has moved from this point in
	/// x and y, which keeps the foot in place while the animator moves the body.
	/// </summary>
	private Vector3 prevRightStopaVec;

	private bool jumpPos;

	private float timerToRotate;

	private bool rotatePos;

	private bool jump;

	public bool inFall;

	public bool inFly;

	public bool inOut;

	private bool onFinal;

	/// <summary>
	/// Rotation captured on press; the landing eases back toward it, and each finished twist
	/// half-turn swaps it between two fixed values.
	/// </summary>
	private Quaternion basicQuaternion;

	public string firstTrick;

	public string twoTrick;

	public bool isFrontFlip;

	public int sideRotate;

	public int sideHero;

	public float setAngleHero;

	public float angleHero;

	public Vector3 startPositionHero;

	public bool inFlip;

	private byte blockLimit;

	public bool fail;

	private levelManager levelManagerClass;

	/// <summary>
	/// Counted in Update while flying and handed to levelManager on a successful landing.
	/// </summary>
	private byte flipCount;

	private bool flipCalc;

	public bool isHandBur;

	private Vector3 rotationDotBar;

	private bool isRotateBar;

	private float speedRotateBar;

	private bool rendTimer;

	private float timerToRenderMesh;

	public bool blockRotate;

	private float twistAngle;

	private bool inTwist;

	private bool animPosTimer;

	private float currentTwistAngle;

	private float currentStartFlipSpeed;

	private bool letFly;

	/// <summary>
	/// Physics steps counted before flight begins: 10 normally, 20 in isHandBur mode.
	/// </summary>
	private byte timerToFly;

	private int timeReplay;

	private bool addForceFront;

	private byte timerToAddForce;

	/// <summary>
	/// Velocity from the latest physics step, given to every ragdoll rigidbody in ragdollOn.
	/// </summary>
	public Vector3 forceVector;

	void Start ()
	{
		// The camera is placed at a fixed offset from tazHero that depends on isHandBur, then the
		// button layout is set for that mode.
		levelManagerClass = levelManager.levelClass;
		transformPart[ 0 ].position = startPositionHero;

		// The skinned mesh stays hidden until rendTimer has run 0.01 s in Update. The three swap
		// controls take the x positions of homeBut, replayButGame and replayBut, and swapAngleRend
		// is hidden.
		if (isHandBur) {
			heroAnimator.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;
			rendTimer = true;
			levelManagerClass.swapAngleRend.gameObject.SetActive(false);
			levelManagerClass.swapFrontBackRend.gameObject.transform.localPosition = new Vector3(levelManagerClass.homeBut.transform.localPosition.x, levelManagerClass.swapFrontBackRend.gameObject.transform.localPosition.y, levelManagerClass.swapFrontBackRend.gameObject.transform.localPosition.z);
			levelManagerClass.swapFirstRend.gameObject.transform.localPosition = new Vector3(levelManagerClass.replayButGame.transform.localPosition.x, levelManagerClass.swapFirstRend.gameObject.transform.localPosition.y, levelManagerClass.swapFirstRend.gameObject.transform.localPosition.z);
			levelManagerClass.swapTwoRend.gameObject.transform.localPosition = new Vector3(levelManagerClass.replayBut.transform.localPosition.x, levelManagerClass.swapTwoRend.gameObject.transform.localPosition.y, levelManagerClass.swapTwoRend.gameObject.transform.localPosition.z);
			levelManager.cameraTransform.position = new Vector3(tazHero.position.x - 2.4557f, tazHero.position.y + 4.5369997f, tazHero.position.z - 3.497f);
		} else {
			levelManager.cameraTransform.position = new Vector3(tazHero.position.x - 2.2f, tazHero.position.y + 3.49f, tazHero.position.z - 2.69f);
			levelManagerClass.swapFrontBackRend.gameObject.transform.localPosition = new Vector3(levelManagerClass.replayButGame.transform.localPosition.x, levelManagerClass.swapFrontBackRend.gameObject.transform.localPosition.y, levelManagerClass.swapFrontBackRend.gameObject.transform.localPosition.z);
			levelManagerClass.swapFirstRend.gameObject.transform.localPosition = new Vector3(levelManagerClass.replayBut.transform.localPosition.x, levelManagerClass.swapFirstRend.gameObject.transform.localPosition.y, levelManagerClass.swapFirstRend.gameObject.transform.localPosition.z);
			// swapTwoRend sits one step beyond swapFirstRend. For example, with swapFrontBackRend
			// at x = -300 and swapFirstRend at x = -200, it goes to -200 + (300 - 200) = -100.
			levelManagerClass.swapTwoRend.gameObject.transform.localPosition = new Vector3(levelManagerClass.swapFirstRend.gameObject.transform.localPosition.x + (Mathf.Abs(levelManagerClass.swapFrontBackRend.gameObject.transform.localPosition.x) - Mathf.Abs(levelManagerClass.swapFirstRend.gameObject.transform.localPosition.x)), levelManagerClass.swapTwoRend.gameObject.transform.localPosition.y, levelManagerClass.swapTwoRend.gameObject.transform.localPosition.z);
		}

		transformPart[ 0 ].eulerAngles = new Vector3(transformPart[ 0 ].eulerAngles.x, setAngleHero, transformPart[ 0 ].eulerAngles.z);

		// distanceCamera is measured while the root's yaw is still setAngleHero. Only after that
		// is the yaw set to angleHero and the camera unparented.
		levelManager.distanceCamera = new Vector3(levelManager.cameraTransform.position.x - tazHero.position.x, levelManager.cameraTransform.position.y - tazHero.position.y, levelManager.cameraTransform.position.z - tazHero.position.z);
		levelManager.cameraTransform.parent = null;

		transformPart[ 0 ].eulerAngles = new Vector3(transformPart[ 0 ].eulerAngles.x, angleHero, transformPart[ 0 ].eulerAngles.z);

		// Unparenting the ragdoll root keeps it from following the animated hero before ragdollOn
		// switches over.
		transformPartRagdoll[ 0 ].parent = null;

		if (isHandBur) {
			heroAnimator.SetBool("barStay", true);
		}
		// flipSpeed is added to each trick's base multiplier in doFlip. It comes from the saved
		// rotateSpeed, is 1 when there is no data, and is forced to 1 in the tutorial.
		if (globalManager.pkflightData != null) {
			this.flipSpeed = globalManager.pkflightData.character.rotateSpeed;
		} else {
			this.flipSpeed = 1f;
		}
		if (levelManagerClass.inTutorial) {
			this.flipSpeed = 1f;
		}
	}

	/// <summary>
	/// Invoked after a delay to end the window in which Update pins the foot: 0.65 s after a press,
	/// 0.13 s after a release.
	/// </summary>
	void animPos ()
	{
		animPosTimer = false;
	}

	/// <summary>
	/// Scheduled 1.7 s after the lean starts. If the player still has not released, the attempt
	/// becomes a fall. inFly is set first because ragdollOn does nothing without it.
	/// </summary>
	void breakPrepareJump ()
	{
		if (rotatePos) {
			rotatePos = false;
			inFly = true;
			this.ragdollOn();
		}
	}

	void Update ()
	{
		// After a hand landing the body eases toward basicQuaternion at 2 * deltaTime per frame
		// and shifts so the foot stays on the anchor that onHandOn set; z is never changed.
		if (onFinal && rightStopaHero.position != prevRightStopaVec) {
			tazHero.rotation = Quaternion.Lerp(tazHero.rotation, basicQuaternion, 2 * Time.deltaTime);
			tazHero.position = new Vector3(tazHero.position.x - (rightStopaHero.position.x - prevRightStopaVec.x), tazHero.position.y - (rightStopaHero.position.y - prevRightStopaVec.y), tazHero.position.z);
		}
		if (isRotateBar && !blockRotate) {
			// The rotateBar bool is set only while the local z angle is in 45–50 and cleared only
			// in 280–285. Each window is narrow, so each change happens near one point of the
			// swing.
			if (transform.localEulerAngles.z > 45) {
				if (transform.localEulerAngles.z < 50 && !heroAnimator.GetBool("rotateBar")) {
					heroAnimator.SetBool("rotateBar", true);
				}
			}
			if (transform.localEulerAngles.z > 280) {
				if (transform.localEulerAngles.z < 285 && heroAnimator.GetBool("rotateBar")) {
					heroAnimator.SetBool("rotateBar", false);
				}
			}
			// If angleHero is more than 1 either way, the bar swing turns about +z; otherwise
			// about -z. The rate is 3.3 * 55 = 181.5 degrees per second.
			if (angleHero > 1f || angleHero < -1f) {
				transform.RotateAround(rotationDotBar, new Vector3(0, 0, 1), speedRotateBar * 55 * Time.deltaTime);
			} else {
				transform.RotateAround(rotationDotBar, new Vector3(0, 0, -1), speedRotateBar * 55 * Time.deltaTime);
			}
		}
		if (rotatePos && !blockRotate) {
			speedRotate = speedRotate + (speedRotate * 3 * Time.deltaTime);
			// zPower is -1 when sideRotate is 1 and +1 when it is -1, whatever sideHero is; any
			// other sideRotate leaves it 0 and gives no sideways offset.
			float zPower = 0;
			if (sideRotate == 1 && sideHero == 1)
				zPower = -1f;
			if (sideRotate == -1 && sideHero == 1)
				zPower = 1f;
			if (sideRotate == -1 && sideHero == -1)
				zPower = 1f;
			if (sideRotate == 1 && sideHero == -1) {
				zPower = -1f;
			}
			// Pivot point for the lean: the rightPalecHero position stored on the press, pushed
			// 0.2 across and 0.1 down.
			Vector3 pivotPoint = new Vector3(prevRightPalecVec.x - (0.2f * zPower), prevRightPalecVec.y - (0.1f), prevRightPalecVec.z);
			transform.RotateAround(pivotPoint, new Vector3(0, 0, sideHero), speedRotate * 2 * Time.deltaTime);
		}
		// For 0.65 s after a press the foot is pinned. After that the lean starts and the fall
		// timer is scheduled. The branch runs only on frames when the foot has moved off the
		// anchor.
		if (jumpPos && rightStopaHero.position != prevRightStopaVec) {
			if (animPosTimer) {
				tazHero.position = new Vector3(tazHero.position.x - (rightStopaHero.position.x - prevRightStopaVec.x), tazHero.position.y - (rightStopaHero.position.y - prevRightStopaVec.y), tazHero.position.z);
			} else {
				rotatePos = true;
				Invoke("breakPrepareJump", 1.7f);
				jumpPos = false;
			}
		}
		// After a release the foot is pinned for 0.13 s. Then jump is cleared before addForce, so
		// the launch happens once.
		if (jump) {
			if (rightStopaHero.position != prevRightStopaVec) {
				tazHero.position = new Vector3(tazHero.position.x - (rightStopaHero.position.x - prevRightStopaVec.x), tazHero.position.y - (rightStopaHero.position.y - prevRightStopaVec.y), tazHero.position.z);
			}
			if (!animPosTimer) {
				jump = false;
				this.addForce();
			}
		}
		// One flip is counted when the body passes below the foot within 2 units horizontally.
		// flipCalc blocks a second count until the body is back above the foot.
		if (inFly) {
			if (Mathf.Abs(tazHero.position.x - rightStopaHero.position.x) < 2f) {
				if (tazHero.position.y < rightStopaHero.position.y && !flipCalc) {
					flipCount++;
					flipCalc = true;
				}
			}
			if (Mathf.Abs(tazHero.position.x - rightStopaHero.position.x) < 2f) {
				if (tazHero.position.y > rightStopaHero.position.y && flipCalc) {
					flipCalc = false;
				}
			}
		}
		if (inTwist) {
			// Twist runs at 350 degrees per second about the local y axis. The step is clamped so
			// each half-turn totals exactly 180 degrees. For example, at 170 degrees a step of 12
			// becomes 10.
			float currentRotate = 350 * Time.deltaTime;
			if (currentTwistAngle + currentRotate > 180) {
				currentRotate = 180 - currentTwistAngle;
				currentTwistAngle = 0;

				// Swaps basicQuaternion between a half-turn about z and a half-turn about x, using
				// its x component to tell which one is current.
				if (basicQuaternion.x > 0.5f) {
					basicQuaternion = new Quaternion(0, 0, -1, 0);
				} else {
					basicQuaternion = new Quaternion(1, 0, 0, 0);
				}
				// While currentFlip is still 4 (twist still held), another half-turn starts.
				// Otherwise the twist ends and either the queued trick runs or setFlipState(true,
				// 4) releases it.
				if (currentFlip != 4) {
					inTwist = false;
					if (numberTrickAfterTwist >= 0) {
						doFlip(numberTrickAfterTwist);
					} else {
						setFlipState(true, 4);
					}
				}
			} else {
				currentTwistAngle += currentRotate;
			}
			if (inTwist) {
				tazHero.gameObject.transform.Rotate(new Vector3(0, 1, 0), currentRotate);
			}
		}
		if (rendTimer) {
			if (timerToRenderMesh < 0.01f) {
				timerToRenderMesh += Time.deltaTime;
			} else {
				rendTimer = false;
				heroAnimator.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
			}
		}
	}

	/// <summary>
	/// touchUp false is a press and true is a release. In isHandBur mode a press starts the bar
	/// swing and a release launches. Otherwise a press starts the wind-up pose and a release starts
	/// the jump animation.
	/// </summary>
	public void setJump (bool touchUp)
	{
		if (!touchUp) {
			basicQuaternion = tazHero.rotation;
			if (isHandBur) {
				speedRotateBar = 3.3f;
				// The bar swing pivots 1.706 units above the animator object.
				rotationDotBar = new Vector3(heroAnimator.gameObject.transform.position.x, heroAnimator.gameObject.transform.position.y + 1.706f, heroAnimator.gameObject.transform.position.z);
				heroAnimator.SetBool("rotateBar", true);
				isRotateBar = true;
			} else {
				basicQuaternion = tazHero.rotation;
				if (!isFrontFlip) {
					heroAnimator.SetBool("jumpPosBack", true);
				} else {
					heroAnimator.SetBool("jumpPosForward", true);
				}
				// The foot position is the pin anchor, and the rightPalecHero position the pivot.
				prevRightStopaVec = rightStopaHero.position;
				prevRightPalecVec = rightPalecHero.position;
				animPosTimer = true;
				Invoke("animPos", 0.65f);
				jumpPos = true;
			}
		} else {
			// Effect 3 is both recorded and played, so a replay includes it.
			flipRecorder.instance.recordAudioEffect(3);
			audioEffects.effectOn(3);
			if (isHandBur) {
				isRotateBar = false;
				heroAnimator.SetBool("barJump", true);
				this.addForce();
			} else {
				rotatePos = false;
				prevRightStopaVec = rightStopaHero.position;
				prevRightPalecVec = rightPalecHero.position;
				animPosTimer = true;
				// Cancelling the pending 0.65 s call keeps it from ending the 0.13 s jump window
				// early. Clearing jumpPos means an early release skips the lean.
				CancelInvoke("animPos");
				Invoke("animPos", 0.13f);
				jump = true;
				jumpPos = false;
				heroAnimator.SetBool("jumpBack", true);
			}
		}
	}

	void doFlip (int flipNumber)
	{
		// Spin is zeroed so the new trick replaces the old one instead of adding to it.
		rigidbodyTaz.angularVelocity = Vector3.zero;

		// Spin sign: +1 normally, -1 in isHandBur mode, negated for a front flip, then times
		// sideRotate. For example, a back flip off the ground with sideRotate 1 and flipSpeed 1
		// gives 1 * (5.5 + 1) = 6.5 for trick 0.
		float sidePower = 0;
		if (isHandBur) {
			sidePower = -1f;
		} else {
			sidePower = 1f;
		}

		if (isFrontFlip)
			sidePower = -sidePower;
		currentStartFlipSpeed = sideRotate * sidePower;

		if (heroAnimator.GetBool("out")) {
			heroAnimator.SetBool("out", false);
		}
		// Turns off the previous trick's animator bool. 50 or any value outside 0–4 turns off
		// nothing.
		switch (currentFlip) {
		case 0:
			heroAnimator.SetBool("basicGroup", false);
			break;

		case 1:
			heroAnimator.SetBool("blansh", false);
			break;

		case 2:
			heroAnimator.SetBool("open", false);
			break;

		case 3:
			heroAnimator.SetBool("pike", false);
			break;

		case 4:
			heroAnimator.SetBool("twist", false);
			break;
		}
		// Base multipliers are 5.5, 4, 1, 4 and 1 plus flipSpeed. A flipNumber outside 0–4 sets no
		// spin but still becomes currentFlip and sets inFlip.
		switch (flipNumber) {
		case 0:
			currentStartFlipSpeed *= (5.5f + this.flipSpeed);
			rigidbodyTaz.angularVelocity = new Vector3(0, 0, currentStartFlipSpeed);
			heroAnimator.SetBool("basicGroup", true);
			break;

		case 1:
			currentStartFlipSpeed *= (4f + this.flipSpeed);
			rigidbodyTaz.angularVelocity = new Vector3(0, 0, currentStartFlipSpeed);
			heroAnimator.SetBool("blansh", true);
			break;

		case 2:
			currentStartFlipSpeed *= (1f + this.flipSpeed);
			rigidbodyTaz.angularVelocity = new Vector3(0, 0, currentStartFlipSpeed);
			heroAnimator.SetBool("open", true);
			break;

		case 3:
			currentStartFlipSpeed *= (4f + this.flipSpeed);
			rigidbodyTaz.angularVelocity = new Vector3(0, 0, currentStartFlipSpeed);
			heroAnimator.SetBool("pike", true);
			break;

		case 4:
			currentStartFlipSpeed *= (1f + this.flipSpeed);
			rigidbodyTaz.angularVelocity = new Vector3(0, 0, currentStartFlipSpeed);
			heroAnimator.SetBool("twist", true);
			inTwist = true;
			break;
		}
		currentFlip = flipNumber;
		inFlip = true;
	}

	public void setFlipState (bool touchUp, int numberFlip)
	{
		// Ignored once a fall or landing has begun.
		if (!inFall) {
			if (inFly) { //trick inFly
				if (!touchUp) {
					if (!inTwist) {
						doFlip(numberFlip);
					} else {
						numberTrickAfterTwist = numberFlip;
					}
				} else {
					// Release clears any queued trick, slows the spin to 35% of the last trick's
					// start speed (6.5 becomes 2.275), clears every trick bool and sets out.
					numberTrickAfterTwist = -1;
					currentFlip = 50;
					rigidbodyTaz.angularVelocity = new Vector3(0, 0, currentStartFlipSpeed * 0.35f);
					heroAnimator.SetBool("basicGroup", false);
					heroAnimator.SetBool("blansh", false);
					heroAnimator.SetBool("open", false);
					heroAnimator.SetBool("pike", false);
					heroAnimator.SetBool("twist", false);
					heroAnimator.SetBool("out", true);
				}
			}
			// Before flight begins, a press is stored for FixedUpdate to run and a release cancels
			// it.
			if (letFly || jump || jumpPos || rotatePos || isRotateBar) { //record after Jump
				if (!touchUp) {
					numberTrickAfterJump = numberFlip;
				} else {
					numberTrickAfterJump = -1;
				}
			}
		}
	}

	void FixedUpdate ()
	{
		forceVector = rigidbodyTaz.velocity;

		// Flight starts after a fixed number of physics steps; the queued trick runs then and is
		// cleared.
		if (letFly) {
			if (!isHandBur) {
				if (timerToFly < 10) {
					timerToFly++;
				} else {
					letFly = false;
					inFly = true;
					if (numberTrickAfterJump >= 0) {
						doFlip(numberTrickAfterJump);
						numberTrickAfterJump = -1;
					}
				}
			} else {
				if (timerToFly < 20) {
					timerToFly++;
				} else {
					letFly = false;
					inFly = true;
					if (numberTrickAfterJump >= 0) {
						doFlip(numberTrickAfterJump);
						numberTrickAfterJump = -1;
					}
				}
			}
		}
		// Only set by a front flip in isHandBur mode. After 8 physics steps the spin is reset and
		// a torque of 6 * sideRotate is applied.
		if (addForceFront) {
			if (timerToAddForce < 8) {
				timerToAddForce++;
			} else {
				addForceFront = false;
				rigidbodyTaz.angularVelocity = new Vector3(0, 0, 0);
				rigidbodyTaz.AddTorque(new Vector3(0, 0, sideRotate) * 6, ForceMode.Impulse);
			}
		}
	}

	public void addForce ()
	{
		// The body must be non-kinematic for the impulses below to act.
		rigidbodyTaz.isKinematic = false;
		if (isHandBur) {
			// Bar launch: impulse 70 along -right. A back flip gets its spin now; a front flip
			// waits for FixedUpdate.
			rigidbodyTaz.AddForce(-tazHero.right * 70, ForceMode.Impulse);
			if (!isFrontFlip) {
				rigidbodyTaz.AddTorque(new Vector3(0, 0, -sideRotate) * 15, ForceMode.Impulse);
			} else {
				addForceFront = true;
			}
		} else {
			float powerDivisor = 0;
			if (globalManager.pkflightData != null) {
				float powerJump = globalManager.pkflightData.character.powerJump;

				if (levelManagerClass.inTutorial) {
					powerJump = 1f;
				}
				// Jump impulse is 50 * (1 + powerJump / divisor). powerJump 2 gives 70, powerJump
				// 3 gives 75, and no data or the tutorial gives 60.
				if (powerJump > 2) {
					powerDivisor = 6f;
				} else {
					powerDivisor = 5f;
				}
				rigidbodyTaz.AddForce(-tazHero.up * 50 * (1 + (powerJump / powerDivisor)), ForceMode.Impulse);
			} else {
				powerDivisor = 5f;
				rigidbodyTaz.AddForce(-tazHero.up * 50 * (1 + (1f / powerDivisor)), ForceMode.Impulse);
			}
			if (!isFrontFlip) {
				rigidbodyTaz.AddTorque(new Vector3(0, 0, sideRotate) * 7, ForceMode.Impulse);
			} else {
				rigidbodyTaz.AddTorque(new Vector3(0, 0, -sideRotate) * 7, ForceMode.Impulse);
			}
		}
		// Starts the FixedUpdate countdown to inFly.
		letFly = true;
	}

	public void onHandOn ()
	{
		// A landing counts only in flight, after a trick, outside a twist, before any fall, and
		// with the head within 1.5 units of the foot horizontally. Every other case goes to
		// ragdollOn.
		if (!inFall && inFly && inFlip && !inTwist) {
			if (Mathf.Abs(headHero.position.x - rightStopaHero.position.x) < 1.5f) {
				flipRecorder.instance.recordAudioEffect(1);
				audioEffects.effectOn(1);
				inFall = true;
				// Infinite drag plus kinematic freezes the body so the onFinal easing in Update
				// alone positions it.
				rigidbodyTaz.drag = float.PositiveInfinity;
				rigidbodyTaz.angularDrag = float.PositiveInfinity;
				rigidbodyTaz.isKinematic = true;
				heroAnimator.SetBool("basicGroup", false);
				heroAnimator.SetBool("blansh", false);
				heroAnimator.SetBool("open", false);
				heroAnimator.SetBool("pike", false);
				heroAnimator.SetBool("twist", false);
				heroAnimator.SetBool("onHand", true);
				// The anchor y is targetOnGandY + 0.07, so the onFinal shift in Update brings the
				// foot to that height.
				prevRightStopaVec = new Vector3(rightStopaHero.position.x, targetOnGandY + 0.07f, rightStopaHero.position.z);
				onFinal = true;
				// Quality is 1.5 minus the head-to-foot distance, so it lies in (0, 1.5]; a
				// distance of 0.3 gives 1.2. flipCount is set before succesCall.
				levelManagerClass.qualityLanding = 1.5f - Mathf.Abs(headHero.position.x - rightStopaHero.position.x);
				levelManagerClass.flipCount = flipCount;
				levelManagerClass.succesCall();
				levelManagerClass.firstFlipMainBut.gameObject.SetActive(false);
				levelManagerClass.twoFlipMainBut.gameObject.SetActive(false);
			} else {
				ragdollOn();
			}
		} else {
			ragdollOn();
		}
	}

	public void ragdollOn ()
	{
		// The inFall guard means the ragdoll switch runs at most once per attempt and only while
		// flying.
		if (!inFall && inFly) {
			flipRecorder.instance.recordAudioEffect(1);
			audioEffects.effectOn(1);
			levelManagerClass.firstFlipMainBut.gameObject.SetActive(false);
			levelManagerClass.twoFlipMainBut.gameObject.SetActive(false);
			transformPartRagdoll[ 0 ].gameObject.SetActive(true);
			Time.timeScale = 1.1f;
			inFall = true;
			// Each of the 21 ragdoll parts takes its animated pose, then each of the 11 ragdoll
			// bodies takes the last measured velocity and becomes physical.
			for (byte i = 0; i < 21; i++) {
				transformPartRagdoll[ i ].position = transformPart[ i ].position;
				transformPartRagdoll[ i ].rotation = transformPart[ i ].rotation;
			}
			for (byte i = 0; i < 11; i++) {
				rigidbodyPartRagdoll[ i ].velocity = forceVector;
				rigidbodyPartRagdoll[ i ].isKinematic = false;
			}
			fail = true;
			// The animated hero is hidden and the recorder switched to the ragdoll transforms
			// before levelManager.fall runs.
			heroAnimator.gameObject.SetActive(false);
			flipRecorder.instance.swapTransformPart(transformPartRagdoll);
			levelManagerClass.fall();
		}
	}
}
