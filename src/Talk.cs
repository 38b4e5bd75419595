/*
 * Drives a talking character's calls, keeping its progress in a shared block of
 * Move.saveActorState. Start picks the block from characterType, then clears slots from saved
 * states through updateCharacters. It also schedules repeated calling audio and hides the shared
 * text after one second. doCalling plays callingAudio only while the character has its calling
 * slot set and calling is on.
 */
using UnityEngine;
using System;
[Serializable]
public class Talk:MonoBehaviour {
	public GameObject BalloonText;
	public GameObject BalloonSprite;
	public GameObject VrPlayer;
	private bool showQuestionmark = true;
	public AudioClip callingAudio;
	public AudioClip welcomeAudio;
	public AudioClip repeatAudio;
	public AudioClip thanksAudio;
	public AudioClip smallTalkAudio;
	public float callingDelay = 10.0F;
	public bool callingActive = true;
	private bool questDone;
	private bool messageTimeout;
	public string characterType = "cat";
	public string welcomeText = "";
	public string repeatText = "";
	public string thanksText = "";
	public string smallTalkText = "";
	private Animator anim;
	private bool notify = true;
	private bool welcome = true;
	private bool repeat = true;
	private bool thanks = true;
	private bool smallTalk = true;
	private int offset;
	public virtual void  Start () {
		anim = gameObject.GetComponent(typeof(Animator)) as Animator;
		// The first call comes after callingDelay seconds and then repeats at that interval; 10
		// gives calls at 10, 20 and 30 seconds.
		InvokeRepeating("doCalling",callingDelay,callingDelay);
		// offset chooses three slots: cat 0–2, rabbit 3–5, dog 6–8. Any other characterType keeps
		// 0.
		if (characterType == "cat") {
			offset = 0;
		}
		if (characterType == "rabbit") {
			offset = 3;
		}
		if (characterType == "dog") {
			offset = 6;
		}
		updateCharacters();
		// Clearing TextFade.visible makes TextFade's Update fade the shared text and splash out.
		Invoke("FadeText",1.0F);
	}

	public virtual void  updateCharacters () {
		if (characterType == "cat") {
			offset = 0;
			// The cat clears slots 0 and 1 only when all of states 0 to 4 are present.
			if (Move.hasState(0) && Move.hasState(1) && Move.hasState(2) && Move.hasState(3) && Move.hasState(4)) {
				Move.saveActorState[offset] = "0";
				Move.saveActorState[offset + 1] = "0";
				repeat = false;
				showQuestionmark = false;
			}
		}
		else if (characterType == "rabbit") {
			offset = 3;
			// The rabbit's two checks are separate. State 7 clears slots 3–4, and state 6 clears
			// slot 5 and stops calling.
			if (Move.hasState(7)) {
				Move.saveActorState[offset] = "0";
				Move.saveActorState[offset + 1] = "0";
				repeat = false;
				showQuestionmark = false;
			}
			if (Move.hasState(6)) {
				Move.saveActorState[offset + 2] = "0";
				callingActive = false;
			}
		}
		else if (characterType == "dog") {
			offset = 6;
			if (Move.hasState(5) && Move.hasState(6)) {
				Move.saveActorState[offset] = "0";
				Move.saveActorState[offset + 1] = "0";
				repeat = false;
				showQuestionmark = false;
			}
		}
	}

	public virtual void  StopTalking () {
		anim.Play("A_idle");
		// Autowalk is handed back only when the outro is not running.
		if (!Intro.outro) {
			Move.forceNoAutowalk = false;
		}
	}

	public virtual void  deactivateMessageTimeout () {
		messageTimeout = false;
		callingActive = true;
	}

	public virtual void  changeThanksState () {
		// This is the same slot that doCalling tests. For the dog it is slot 8.
		Move.saveActorState[offset + 2] = "0";
	}

	public virtual void  doCalling () {
		// All three conditions must hold for each repeating call to play the clip.
		if (!questDone && callingActive && Move.hasActorState(offset + 2)) {
			audio.clip = callingAudio;
			audio.Play();
		}
	}

	public virtual void  FadeText () {
		TextFade.visible = false;
	}

	public virtual void  Main () {
	}
}
