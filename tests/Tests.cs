/*
 * Runs xUnit checks of the Waypoints, TextFade and Talk scripts by ticking the stub engine in
 * 0.125 s frames. Because the engine's lists, clock, flags and save arrays are static, the
 * constructor resets them before each test; Walker and Character build the scenes.
 */
using System.Linq;
using UnityEngine;
using Xunit;
// One class, so that the tests, sharing static state, run one after another.
public class Tests {
	public Tests () {
		Engine.Clear();
		TextFade.visible = true;
		Intro.outro = false;
		Move.forceNoAutowalk = true;
		Move.saveActorState = Enumerable.Repeat("1", 9).ToArray();
		Move.saveState = Enumerable.Repeat("0", 8).ToArray();
	}

	static void Tick (int frames) {
		for (var i = 0; i < frames; i++) {
			// 0.125 is exact in binary, so 8 ticks make exactly one second of engine time.
			Engine.Frame(0.125F);
		}
	}

	// its player at (x, y, 0)
	static Waypoints Walker (float x, float y, params string[] route) {
		// Waypoint fields are set by name through reflection; a route longer than the declared
		// fields makes GetField return null and SetValue throw.
		var walker = new GameObject("Walker").AddComponent<Waypoints>();
		walker.VrPlayer = new GameObject("VrPlayer");
		walker.VrPlayer.transform.position = new Vector3(x, y, 0);
		walker.numberOfWaypoints = route.Length;
		for (var i = 0; i < route.Length; i++) {
			typeof(Waypoints).GetField("waypoint" + i).SetValue(walker, route[i]);
		}
		walker.moveSpeed = 1;
		walker.rotateSpeed = 100;
		return walker;
	}

	static Talk Character (string type) {
		var character = new GameObject(type);
		character.AddComponent<Animator>();
		character.AddComponent<AudioSource>();
		var talk = character.AddComponent<Talk>();
		talk.characterType = type;
		talk.callingAudio = new AudioClip();
		talk.callingDelay = 1;
		return talk;
	}

	/// <summary>
	/// Each row gives the position and animation expected after 22 ticks and one tick later; in the
	/// first row, z falling from 0.875 to 0.75 means the walker is heading back.
	/// </summary>
	[Theory]
	[InlineData(0, 0.875F, "walk", 0.75F)]
	[InlineData(1, 0, "wait", 0.125F)]
	public void WalksTheRouteAndBackWaitingAtEachWaypoint (float waitTime, float z, string playing, float nextZ) {
		var walker = Walker(0, 0, "1,0,0", "1,0,1");
		var animation = walker.gameObject.AddComponent<Animation>();
		walker.walkAnimation = "walk";
		walker.waitAnimation = "wait";
		walker.waitTime = waitTime;
		Tick(22);
		Assert.Equal(new Vector3(1, 0, z), walker.transform.position);
		Assert.Equal(playing, animation.playing);
		Tick(1);
		Assert.Equal(new Vector3(1, 0, nextZ), walker.transform.position);
		Assert.Equal("walk", animation.playing);
		Assert.Equal(WrapMode.Loop, animation.wrapMode);
	}

	/// <summary>
	/// The waypoint (4,3,0) is 5 away, so its direction is (0.8, 0.6, 0); onlyRotateY expects
	/// (1,0,0), and with rotate off the stub's starting (0,0,1) is kept.
	/// </summary>
	[Theory]
	[InlineData(true, false, 0.8F, 0.6F, 0)]
	[InlineData(true, true, 1, 0, 0)]
	[InlineData(false, false, 0, 0, 1)]
	public void TurnsTowardTheWaypoint (bool rotate, bool onlyRotateY, float x, float y, float z) {
		var walker = Walker(0, 0, "4,3,0");
		walker.rotate = rotate;
		walker.onlyRotateY = onlyRotateY;
		walker.alwaysActive = true;
		Tick(2);
		var forward = walker.transform.forward;
		Assert.Equal(x, forward.x, 4);
		Assert.Equal(y, forward.y, 4);
		Assert.Equal(z, forward.z, 4);
	}

	/// <summary>
	/// The far player is expected to hide both the walker's mesh and its child's, while
	/// alwaysActive decides whether the walker still reaches x 1.
	/// </summary>
	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 1)]
	public void HidesAndStandsStillWhenThePlayerIsFar (bool alwaysActive, float x) {
		var walker = Walker(100, 0, "1,0,0");
		walker.alwaysActive = alwaysActive;
		var body = new GameObject("Body");
		body.transform.parent = walker.transform;
		var meshes = new[] {walker.gameObject.AddComponent<SkinnedMeshRenderer>(), body.AddComponent<SkinnedMeshRenderer>()};
		Tick(10);
		Assert.All(meshes, mesh => Assert.False(mesh.enabled));
		Assert.Equal(x, walker.transform.position.x);
		walker.VrPlayer.transform.position = new Vector3(0, 0, 0);
		Tick(4);
		Assert.All(meshes, mesh => Assert.True(mesh.enabled));
	}

	/// <summary>
	/// Only at height 6 is the player expected to move 0.5 with the walker; heights 5 and 8 leave
	/// it at x 0.
	/// </summary>
	[Theory]
	[InlineData(6, 0.5F)]
	[InlineData(5, 0)]
	[InlineData(8, 0)]
	public void CarriesThePlayerStandingOnIt (float height, float carried) {
		var walker = Walker(0, height, "1,0,0");
		walker.canRide = true;
		Tick(9);
		Assert.Equal(0.5F, walker.transform.position.x);
		Assert.Equal(carried, walker.VrPlayer.transform.position.x);
	}

	/// <summary>
	/// The splash is expected to stay opaque until a cat exists, and 50 ticks later both alphas
	/// should be at or just below 0.
	/// </summary>
	[Fact]
	public void FadesTheIntroTextInAndOutOnceATalkStarts () {
		var text = new GameObject("Text").AddComponent<GUIText>();
		var splash = new GameObject("DiveSplash");
		splash.AddComponent<GUITexture>().color.a = 1;
		var fade = new GameObject("Intro").AddComponent<TextFade>();
		fade.yourGuiText = text;
		fade.diveSplash = splash;
		Tick(40);
		Assert.InRange(text.material.color.a, 0.85F, 0.88F);
		Assert.Equal(1, splash.guiTexture.color.a);
		Character("cat");
		Tick(50);
		Assert.InRange(text.material.color.a, -0.03F, 0);
		Assert.InRange(splash.guiTexture.color.a, -0.03F, 0);
	}

	/// <summary>
	/// The digit strings give the eight save flags and the nine actor flags expected after one
	/// tick; a horse is expected to change none.
	/// </summary>
	[Theory]
	[InlineData("cat", "11111000", "001111111")]
	[InlineData("cat", "11110000", "111111111")]
	[InlineData("rabbit", "00000001", "111001111")]
	[InlineData("rabbit", "00000010", "111110111")]
	[InlineData("dog", "00000110", "111111001")]
	[InlineData("horse", "11111111", "111111111")]
	public void RestoresTheCharacterFromTheSavedProgress (string type, string states, string actorStates) {
		Move.saveState = states.Select(state => state.ToString()).ToArray();
		Character(type);
		Tick(1);
		Assert.Equal(actorStates, string.Concat(Move.saveActorState));
	}

	/// <summary>
	/// No call is expected while callingActive is false; deactivateMessageTimeout should bring one
	/// within 10 ticks, and changeThanksState should end them.
	/// </summary>
	[Fact]
	public void CallsThePlayerUntilThanked () {
		var talk = Character("dog");
		var audio = talk.audio;
		talk.callingActive = false;
		Tick(15);
		Assert.Null(audio.played);
		talk.deactivateMessageTimeout();
		Tick(10);
		Assert.Same(talk.callingAudio, audio.played);
		talk.changeThanksState();
		audio.played = null;
		Tick(10);
		Assert.Null(audio.played);
	}

	/// <summary>
	/// The constructor sets forceNoAutowalk true, so the first row shows StopTalking clearing it
	/// when no outro plays.
	/// </summary>
	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void StopsTalkingAndLetsThePlayerWalkUnlessTheOutroPlays (bool outro, bool forceNoAutowalk) {
		Intro.outro = outro;
		var talk = Character("cat");
		Tick(1);
		talk.StopTalking();
		Assert.Equal("A_idle", (talk.gameObject.GetComponent(typeof(Animator)) as Animator).playing);
		Assert.Equal(forceNoAutowalk, Move.forceNoAutowalk);
	}
}
