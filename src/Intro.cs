/*
 * Only holds the static outro flag, which the tests set and reset.
 */
using System;
using UnityEngine;
[Serializable]
public class Intro:MonoBehaviour {
	[NonSerialized]
	public static bool outro;
}
