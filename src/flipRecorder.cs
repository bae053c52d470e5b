/*
 * Records and replays the hero's pose. While recording, FixedUpdate stores each step's pelvis
 * position and rotation plus the rotation of every other part, up to 1000 frames.
 * recordAudioEffect notes up to 10 sound effects together with their frame. showRecordedFlip
 * rebinds the transforms, applies the first frame at once and restores the stored camera.
 * FixedUpdate then plays one frame per physics step, fires each recorded sound when its frame is
 * reached, and calls showRecordedFlipStop at the end. record, showRecordedFlip and
 * swapTransformPart share one mapping: skip transformPart[0] and copy the next 20 elements.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class flipRecorder : MonoBehaviour{
	public static flipRecorder instance;					// create singleton

	ParticleSystem landingEffect;

	const int maxAudioEffects = 10;

	public bool resizeFrames = false;

	public Transform[] heroTransformPart;

	Vector3[] pelvisPositionRecordedFrames;
	Quaternion[] pelvisRotationRecordedFrames;
	Quaternion[,] rotationRecorded;
	public bool isRecording = false;
	public bool isShow = false;
	int frameCount;
	int frameCountShow;
	int audioEffectRecorded;
	int audioEffectShowed;
	int[] audioEffectNumber = new int[maxAudioEffects];
	int[] audioEffectFrame = new int[maxAudioEffects];

	public Vector3 startVectorCamera;
	public Vector3 cameraDistance;
	public Quaternion startRotCamera;

	int maxFrames=1000;

	void Awake(){
		instance=this;
		pelvisPositionRecordedFrames=new Vector3[maxFrames];
		pelvisRotationRecordedFrames=new Quaternion[maxFrames];
		// The 20 columns match the 20 part slots. Column 0 stays unused because the pelvis
		// rotation is kept in its own array.
		rotationRecorded = new Quaternion[maxFrames, 20];
		heroTransformPart = new Transform[20];
	}

	void OnDisable(){
		instance = null;    
	}

	public void record(Transform[] transformPart)			
	{		
		int partIndex = 0;
		// Because of the skip, heroTransformPart[i] = transformPart[i + 1], so transformPart needs
		// at least 21 elements.
		for (int i = 0; i < heroTransformPart.Length; i++) {
			if (i == 0)
				partIndex++;
			heroTransformPart [i] = transformPart [partIndex];
			partIndex++;
		}
		audioEffectRecorded = 0;
		frameCount = 0;
		isRecording = true;
	}

	public void showRecordedFlip(Transform[] transformPart)
	{			
		int partIndex = 0;
		for (int i = 0; i < heroTransformPart.Length; i++) {
			if (i == 0)
				partIndex++;
			heroTransformPart [i] = transformPart [partIndex];
			partIndex++;
		}			
		frameCountShow = 0;

		// frameCount is 0 only when nothing was recorded. Otherwise frame 0 is shown here and
		// FixedUpdate continues from frame 1.
		if (frameCountShow < frameCount) {
			heroTransformPart [0].position = pelvisPositionRecordedFrames [frameCountShow];
			heroTransformPart [0].rotation = pelvisRotationRecordedFrames [frameCountShow];

			for (int i = 1; i < heroTransformPart.Length; i++) {
				heroTransformPart [i].rotation = rotationRecorded [frameCountShow, i];
			}
			frameCountShow++;
		}
		// The camera returns to the pose stored in these public fields, so the replay matches the
		// recorded view only if they were set when recording began.
		levelManager.cameraTransform.position = startVectorCamera;
		levelManager.cameraTransform.rotation =startRotCamera;
		levelManager.distanceCamera=cameraDistance;
		audioEffectShowed = 0;
		isShow= true;
	}

	void FixedUpdate()					
	{
		if (isRecording) {
			// Without resizeFrames, recording stops itself after 1000 frames. With it, frameCount
			// never passes 59, so this limit is never reached.
			if (frameCount < maxFrames) {
				pelvisPositionRecordedFrames [frameCount] = heroTransformPart [0].position;
				pelvisRotationRecordedFrames [frameCount] = heroTransformPart [0].rotation;

				for (int i = 1; i < heroTransformPart.Length; i++) {
					rotationRecorded [frameCount, i] = heroTransformPart [i].rotation;
				}

				if (resizeFrames) {
					// Rolling window. When frame 59 is written, frames 30–59 move to 0–29 and
					// recording resumes at 30, keeping the last 30 to 60 frames. Recorded sounds
					// move with their frames; those on dropped frames are dropped.
					if (frameCount == 59) {
						int keptEffects = 0;
						for (int i = 0; i < audioEffectRecorded; i++) {
							if (audioEffectFrame [i] >= 30) {
								audioEffectNumber [keptEffects] = audioEffectNumber [i];
								audioEffectFrame [keptEffects++] = audioEffectFrame [i] - 30;
							}
						}
						audioEffectRecorded = keptEffects;
						for (int i = 0; i <= 29; i++) {
							pelvisPositionRecordedFrames [i] = pelvisPositionRecordedFrames [i + 30];
							pelvisRotationRecordedFrames [i] = pelvisRotationRecordedFrames [i + 30];

							for (int j = 1; j < heroTransformPart.Length; j++) {
								rotationRecorded [i, j] = rotationRecorded [i + 30, j];
							}
						}
						frameCount = 29;
					}
				}
				frameCount++;
			} else
				isRecording = false;
		}
		if (isShow) {
			if (frameCountShow < frameCount) {
				heroTransformPart [0].position = pelvisPositionRecordedFrames [frameCountShow];
				heroTransformPart [0].rotation = pelvisRotationRecordedFrames [frameCountShow];

				for (int i = 1; i < heroTransformPart.Length; i++) {
					heroTransformPart [i].rotation = rotationRecorded [frameCountShow, i];
				}
				
				// At most one sound fires per step. Two sounds recorded on the same frame play on
				// consecutive steps.
				if (audioEffectShowed < audioEffectRecorded && frameCountShow >= audioEffectFrame [audioEffectShowed]) {
					audioEffects.effectOn (audioEffectNumber [audioEffectShowed]);
					audioEffectShowed++;
				}

				frameCountShow++;
			} else {
				isShow = false;
				// Reached once per replay, on the first step after the last recorded frame.
				levelManager.levelClass.showRecordedFlipStop ();
			}
		}
	}

	public void recordAudioEffect(int numberEffect)
	{
		// Sounds past the tenth, or sent while not recording, are dropped.
		if (isRecording && audioEffectRecorded < maxAudioEffects) {
			audioEffectNumber [audioEffectRecorded] = numberEffect;
			// The stored frame is the index the next recording step will write, so the sound plays
			// when that frame is replayed.
			audioEffectFrame [audioEffectRecorded] = frameCount;
			audioEffectRecorded++;
		}
	}

	public void swapTransformPart(Transform[] transformPart)
	{
		// Rebinding happens only while recording; it changes which transforms later frames are
		// sampled from.
		if (isRecording) {
			int partIndex = 0;
			for (int i = 0; i < heroTransformPart.Length; i++) {
				if (i == 0)
					partIndex++;
				heroTransformPart [i] = transformPart [partIndex];
				partIndex++;
			}
		}
	}

	public void stopRecording()
	{		
		isRecording = false;
	}		    	
}
