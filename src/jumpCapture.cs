/*
 * Records a jump as a timed sequence of frames and replays it on another hero. `startCapture` must
 * run first to clear the lists and set the source hero. The first `setFrame` call starts a
 * `getFrame` loop that polls that hero every 0.25 seconds until the newest frame is a "fall" or
 * "success". `replayJump` restarts from frame zero, and `repeatFrames` re-invokes itself across
 * the stored time offsets.
 */
using UnityEngine;
using System.Collections.Generic;
using pkflightdll;

public class jumpCapture : MonoBehaviour
{
    /// <summary>
    /// Set in `Start` and cleared in `OnDisable`, so it refers to the most recently started
    /// instance while enabled.
    /// </summary>
    public static jumpCapture localJumpCapture;
    bool isCapture = false;
    float startTime;
    float captureInterval = 0.25f;
    int currentFrame = 0;

    public flipSettings captureFlipSettings;
    public gameManager capturedHero;
    public Vector3 fallForceVector;
    public float targetOnGandY;
    /// <summary>
    /// Parallel with `interval`: `interval[i]` is the seconds from the capture's first frame to
    /// `captureFrames[i]`.
    /// </summary>
    public List<captureFrame> captureFrames;
    public List<float> interval;

    public Vector3[] transformPartPosition = new Vector3[21];
    public Quaternion[] transformPartRotation = new Quaternion[21];

    void Start()
    {
        localJumpCapture = this;
    }

    void OnDisable()
    {
        localJumpCapture = null;
    }

    public void startCapture(flipSettings startFlipSettings, gameManager targetHero)
    {
        // Resetting isCapture makes the next setFrame restart timing from zero; a sample still
        // pending from the last capture is dropped.
        CancelInvoke("getFrame");
        isCapture = false;
        currentFrame = 0;
        captureFrames.Clear();
        interval.Clear();
        captureFlipSettings = startFlipSettings;
        capturedHero = targetHero;
    }

    public void setFrame(captureFrame frameInfo)
    {
        if (!isCapture)
        {
            isCapture = true;
            startTime = Time.time;
            // Only the first frame of a capture starts the timer and the delayed sampling.
            Invoke("getFrame", captureInterval);
        }
        captureFrames.Add(frameInfo);
        // The first frame always gets offset 0, since `startTime` was just set to `Time.time`.
        interval.Add(Time.time - startTime);
        currentFrame++;
    }

    void getFrame()
    {
        // Capture stops once the last frame is a fall or success; otherwise one sampled state is
        // added and the next sample is scheduled.
        if ((captureFrames[captureFrames.Count - 1].state == "fall") || (captureFrames[captureFrames.Count - 1].state == "success"))
        {
            isCapture = false;
        }
        else
        {
            captureFrames.Add(capturedHero.getCaptureStatus());
            interval.Add(Time.time - startTime);
            currentFrame++;
            Invoke("getFrame", captureInterval);
        }
    }

    public void replayJump(gameManager instantiatedHero)
    {
        if(captureFrames.Count > 0)
        {
            capturedHero = instantiatedHero;
            Destroy(capturedHero.transformPart[1].GetComponent<fallCollision>());
            currentFrame = 0;
            // The first frame is replayed after its own offset, which is 0 for a capture begun
            // through `setFrame`.
            Invoke("repeatFrames", interval[currentFrame]);
        }
    }

    void repeatFrames()
    {
        switch (captureFrames[currentFrame].state)
        {
            case "touch":
                capturedHero.touchTheScreen();
                break;
            case "fall":
                // `fallForceVector` and `targetOnGandY` come from this component rather than from
                // the frame, so every replay uses the same values.
                capturedHero.forceVector = fallForceVector;
                capturedHero.ragdollOn ();
                break;
            case "success":
                capturedHero.targetOnGandY = targetOnGandY;
                capturedHero.onHandOn();
                break;
            default:
                capturedHero.setFrameFromCapture(captureFrames[currentFrame]);
                break;
        }
        currentFrame++;
        if (currentFrame < captureFrames.Count)
        {
            // The wait is the gap between consecutive offsets. For example, offsets 0, 0.25 and
            // 0.6 give waits of 0.25 and 0.35.
            Invoke("repeatFrames", interval[currentFrame] - interval[currentFrame - 1]);
        }    
    }
}
