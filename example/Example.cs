// The host's part: a scene of the real scripts, run for ten seconds.
using System;
using UnityEngine;
public static class Example {
	public static void Main () {
		// The player is placed 6 units above the first waypoint, which is at the origin.
		var player = new GameObject("VrPlayer");
		player.transform.position = new Vector3(0, 6, 0);
		var walker = new GameObject("Walker");
		walker.AddComponent<Animation>();
		var body = new GameObject("Body");
		// Parenting adds the body to the walker's child list, which GetComponentsInChildren
		// searches, so the mesh can be found from the walker.
		body.transform.parent = walker.transform;
		var mesh = body.AddComponent<SkinnedMeshRenderer>();
		var waypoints = walker.AddComponent<Waypoints>();
		waypoints.VrPlayer = player;
		waypoints.numberOfWaypoints = 3;
		waypoints.waypoint0 = "0,0,0";
		waypoints.waypoint1 = "4,0,0";
		waypoints.waypoint2 = "4,0,4";
		waypoints.moveSpeed = 2;
		waypoints.rotateSpeed = 3;
		waypoints.waitTime = 1;
		waypoints.walkAnimation = "walk";
		waypoints.waitAnimation = "wait";
		waypoints.canRide = true;
		var text = new GameObject("Text").AddComponent<GUIText>();
		var splash = new GameObject("DiveSplash");
		// The splash starts fully opaque, and its alpha is printed each second beside the text's.
		splash.AddComponent<GUITexture>().color.a = 1;
		var fade = new GameObject("Intro").AddComponent<TextFade>();
		fade.yourGuiText = text;
		fade.diveSplash = splash;
		var cat = new GameObject("Cat");
		cat.AddComponent<Animator>();
		cat.AddComponent<AudioSource>();
		var talk = cat.AddComponent<Talk>();
		talk.callingAudio = new AudioClip();
		talk.callingDelay = 3;
		// 300 frames of 1/30 s make ten simulated seconds, and every 30th frame prints one line,
		// labelled 1s to 10s.
		for (var frame = 1; frame <= 300; frame++) {
			Engine.Frame(1 / 30F);
			if (frame % 30 == 0) {
				Console.WriteLine($"{frame / 30}s walker {At(walker.transform.position)} player {At(player.transform.position)} plays {waypoints.animation.playing}, mesh {(mesh.enabled ? "on" : "off")}, text {text.material.color.a:0.00}, splash {splash.guiTexture.color.a:0.00}{(talk.audio.played != null ? ", the cat calls" : "")}");
				// Clearing the recorded clip makes the next line report only a call made during
				// the following second.
				talk.audio.played = null;
			}
		}
	}

	static string At (Vector3 v) {
		return $"({v.x:0.0}, {v.y:0.0}, {v.z:0.0})";
	}
}
