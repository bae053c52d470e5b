/*
 * Runs a hold-to-jump then hold-to-flip tutorial as a state machine kept in helpStep. FixedUpdate
 * advances the timed steps while dontUpdateStep is false, and setHelpStep handles button events,
 * with the outcome picked by the current helpStep. At each release prompt Time.timeScale drops to
 * 0, which stops FixedUpdate, so only setHelpStep can resume; it restores the scale saved in
 * Start. Level buttons are shared through levelManager.levelClass.
 */
using UnityEngine;
using UnityEngine.UI;

public class jumpHelper : MonoBehaviour
{
    public static jumpHelper instance;
    public GameObject jumpHelperPage,jumpButtonIcon,flipButtonIcon,skipBut;
    public Animator jumpHelperPageAnimator;
    public Text helpText;
    public int helpStep;
    public Image horizontalFillImage;
    public Color horizontalStartColor,horizontalFailColor;
    /// <summary>
    /// Fixed updates the jump hold must last; 45 ticks gives a fill of 45/90 = 0.5.
    /// </summary>
    private int maxPrepareJump=90;
    private int timer;
    private float startTimeScale;
    /// <summary>
    /// While true, FixedUpdate does nothing; it is set when waiting for a button or after a failed
    /// hold.
    /// </summary>
    private bool dontUpdateStep;

    private int maxFlipTime=35;

    /// <summary>
    /// Set on a failed hold and cleared by resetHelper; this class never reads it.
    /// </summary>
    public bool dontRight=false;
    void Awake(){
        instance=this;
    }
    // Start is called before the first frame update
    void Start()
    {
        startTimeScale=Time.timeScale;
    }

    /// <summary>
    /// Restarts at step 1 with updates paused, so nothing moves until setHelpStep(1) arrives.
    /// </summary>
    public void resetHelper(){
        skipBut.SetActive(true);
        helpText.text="Press and hold";
        helpText.color=Color.white;
        jumpHelperPage.SetActive(true);
        jumpHelperPageAnimator.enabled=true;
        jumpHelperPageAnimator.Play("pressAndHold");
        levelManager.levelClass.firstFlipMainBut.gameObject.SetActive(false);
        levelManager.levelClass.jumpMainBut.gameObject.SetActive(true);

        helpStep=1;
        dontUpdateStep=true;
        timer=0;

        jumpButtonIcon.SetActive(true);
        flipButtonIcon.SetActive(false);
        horizontalFillImage.fillAmount=0;

        dontRight=false;
    }

    /// <summary>
    /// Number 0 restores the jump prompt, 1 drives the jump stage and 2 the flip stage; a helpStep
    /// with no case is ignored.
    /// </summary>
    public void setHelpStep(int number){
        horizontalFillImage.fillAmount=0;
        switch(number){
            // Leaves helpStep, timer and dontUpdateStep unchanged.
            case 0:
                helpText.text="Press and hold";
                helpText.color=Color.white;
                jumpHelperPageAnimator.enabled=true;
                jumpHelperPageAnimator.Play("pressAndHold");
                levelManager.levelClass.jumpMainBut.gameObject.SetActive(true);
            break;
            case 1:
                switch(helpStep){
                    case 1:
                        skipBut.SetActive(false);
                        helpStep=2;
                        horizontalFillImage.color=horizontalStartColor;
                        dontUpdateStep=false;
                        break;
                    // Early release: the bar keeps the reached fraction in the fail color, updates
                    // stop, and helpStep stays 2.
                    case 2:
                        helpText.color=horizontalFailColor;
                        horizontalFillImage.color=horizontalFailColor;
                        // Without the float cast, int division would give 0 for any timer below
                        // 90.
                        horizontalFillImage.fillAmount=(float)timer/maxPrepareJump;
                        levelManager.levelClass.jumpMainBut.gameObject.SetActive(false);
                        dontRight=true;
                        dontUpdateStep=true;
                        break;
                    // Release at the frozen prompt: restore time, hide the page, and let step 4
                    // run.
                    case 3:
                        Time.timeScale=startTimeScale;
                        helpStep=4;
                        jumpHelperPage.SetActive(false);
                        levelManager.levelClass.jumpMainBut.gameObject.SetActive(false);
                        dontUpdateStep=false;
                        break;
                }
                break;
                ////////FLIP////////
                case 2:
                switch(helpStep){
                    // Restored here because FixedUpdate cannot run the step 6 hold while the scale
                    // is 0.
                    case 5:
                        Time.timeScale=startTimeScale;
                        helpStep=6;
                        horizontalFillImage.color=horizontalStartColor;
                        dontUpdateStep=false;
                        break;
                    case 6:
                        helpText.color=horizontalFailColor;
                        horizontalFillImage.color=horizontalFailColor;
                        dontRight=true;
                        horizontalFillImage.fillAmount=(float)timer/maxFlipTime;
                         dontUpdateStep=true;
                        levelManager.levelClass.firstFlipMainBut.gameObject.SetActive(false);
                        break;
                    case 7:
                        Time.timeScale=startTimeScale;
                        helpStep=8;
                        jumpHelperPage.SetActive(false);
                        // FixedUpdate has no case for step 8 and updates stay paused, so the
                        // sequence ends here.
                        dontUpdateStep=true;
                        levelManager.levelClass.firstFlipMainBut.gameObject.SetActive(false);
                        break;
                }
                break;
        }
    }

    void FixedUpdate()
    {
        if(!dontUpdateStep)
            switch(helpStep){
                // Before any resetHelper call, helpStep and timer are 0, so the first prompt
                // appears on the 51st fixed update: 50 increments, then this branch.
                case 0:
                    if(timer<50){
                        timer++;
                    }else{
                        timer=0;
                        helpStep=1;
                        jumpHelperPage.SetActive(true);
                        dontUpdateStep=true;
                        setHelpStep(0);
                    }
                    break;
                
                case 2:
                    if(timer<maxPrepareJump){
                        timer++;
                        horizontalFillImage.fillAmount=(float)timer/maxPrepareJump;
                    }else{
                        timer=0;
                        // Stays frozen until setHelpStep(1) arrives at step 3.
                        Time.timeScale=0;
                        helpText.text="Release to jump";
                        helpStep=3;
                        horizontalFillImage.fillAmount=1;
                        jumpHelperPageAnimator.Play("release");
                        dontUpdateStep=true;
                    }
                    break;
                // After a 50-tick gap, switches the page to the flip prompt and freezes time until
                // setHelpStep(2).
                case 4:
                    if(timer<50){
                        timer++;
                    }else{
                        timer=0;
                        helpStep=5;
                        Time.timeScale=0;
                        jumpHelperPage.SetActive(true);
                        dontUpdateStep=true;
                        helpText.text="Press and hold";
                        jumpButtonIcon.SetActive(false);
                        flipButtonIcon.SetActive(true);
                        levelManager.levelClass.firstFlipMainBut.gameObject.SetActive(true);
                    }
                    break;
                ////////FLIP////////
                case 6:
                    if(timer<maxFlipTime){
                        timer++;
                        horizontalFillImage.fillAmount=(float)timer/maxFlipTime;
                    }else{
                        timer=0;
                        helpStep=7;
                        Time.timeScale=0;
                        jumpHelperPage.SetActive(true);
                        dontUpdateStep=true;
                        helpText.text="Release to complete";
                        horizontalFillImage.fillAmount=1;
                        jumpHelperPageAnimator.Play("release");
                    }
                    break;
            }
    }

    public void completeTutorial(){
        // Disabled first so its clips stop writing to the page and the changes below stick.
        jumpHelperPageAnimator.enabled=false;
        // Depends on child order: child 1 of the page, whose children 1 to 3 get hidden.
        RectTransform helpTextViewPort=jumpHelperPage.GetComponent<RectTransform>().GetChild(1).GetComponent<RectTransform>();
        helpTextViewPort.GetChild(1).gameObject.SetActive(false);
        helpTextViewPort.GetChild(2).gameObject.SetActive(false);
        helpTextViewPort.GetChild(3).gameObject.SetActive(false);
        helpText.GetComponent<RectTransform>().anchoredPosition=new Vector2(0,helpText.GetComponent<RectTransform>().anchoredPosition.y);
        helpText.color=horizontalStartColor;
        helpText.text="Tutorial completed";
        jumpHelperPage.SetActive(true);
        // Invoke finds the method by name and counts scaled time, so renaming goToMenu or a time
        // scale of 0 blocks the call.
        Invoke("goToMenu",3);
    }
    void goToMenu(){
        // Skips the call when no level is registered by then.
        if(levelManager.levelClass!=null){
            levelManager.levelClass.home();
        }
    }
}
