/*
 * Keeps save progress in static string arrays, nine actor flags starting at "1" and eight state
 * flags at "0"; the two helpers read one flag as a bool.
 */
using System;
using UnityEngine;
[Serializable]
public class Move:MonoBehaviour {
	[NonSerialized]
	public static string[] saveActorState = new string[] {"1", "1", "1", "1", "1", "1", "1", "1", "1"};
	[NonSerialized]
	public static string[] saveState = new string[] {"0", "0", "0", "0", "0", "0", "0", "0"};
	[NonSerialized]
	public static bool forceNoAutowalk;
	public static bool hasState (int i) {
		// Only the exact string "1" counts as set, and an index past the array's end throws.
		return saveState[i] == "1";
	}

	public static bool hasActorState (int i) {
		return saveActorState[i] == "1";
	}
}
