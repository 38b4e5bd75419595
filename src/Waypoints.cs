/*
 * Walks an object around a loop of up to eight waypoints, each given as an "x,y,z" string. Every
 * half second EnableMesh measures the distance to VrPlayer. Past 50 units it hides the object's
 * skinned meshes, and Update then freezes the object unless alwaysActive is set. At each waypoint
 * the object waits waitTime seconds with its wait animation before walking on. With canRide, the
 * object can carry the player along with it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class Waypoints:MonoBehaviour {
	public GameObject VrPlayer;
	public int numberOfWaypoints;
	public string waypoint0 = "";
	public string waypoint1 = "";
	public string waypoint2 = "";
	public string waypoint3 = "";
	public string waypoint4 = "";
	public string waypoint5 = "";
	public string waypoint6 = "";
	public string waypoint7 = "";
	public bool rotate = true;
	public bool onlyRotateY;
	public float rotateSpeed;
	public float moveSpeed;
	public float waitTime;
	public string walkAnimation = "";
	public string waitAnimation = "";
	private float[][] waypoints = new float[][] {new float[3], new float[3], new float[3], new float[3], new float[3], new float[3], new float[3], new float[3]};
	private int currentWaypoint;
	private Vector3 target;
	private bool move = true;
	private bool moveAnimated;
	private bool waitAnimated;
	public bool alwaysActive;
	private int distance = 100;
	public bool canRide;
	public int rideDistance = 7;
	public bool showLog;
	public virtual void  Start () {
		var i = 0;
		while (i < numberOfWaypoints) {
			// Reflection reads the field named "waypoint" plus i, so numberOfWaypoints must not
			// exceed 8. Each string needs three comma-separated numbers, for example "1.5,0,-3".
			var waypointValueArray = GetType().GetField("waypoint" + i).GetValue(this).ToString().Split(',');
			waypoints[i] = new float[] {UnityBuiltins.parseFloat(waypointValueArray[0]), UnityBuiltins.parseFloat(waypointValueArray[1]), UnityBuiltins.parseFloat(waypointValueArray[2])};
			i += 1;
		}
		target = transform.position;
		// With numberOfWaypoints at 0, waypoint 0 stays all zeros and the target is the origin.
		target.x = waypoints[0][0];
		target.y = waypoints[0][1];
		target.z = waypoints[0][2];
		InvokeRepeating("EnableMesh",0.5F,0.5F);
	}

	public virtual void  EnableMesh () {
		if (showLog) {
			Debug.Log(this.name);
		}
		// The distance is truncated, so 50.9 becomes 50 and counts as near.
		distance = (int)Vector3.Distance(transform.position, VrPlayer.transform.position);
		Component[] renderers = GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		{
			var position = 0;
			int count = renderers.Length;
			while (position < count) {
				var meshRenderer = renderers[position] as SkinnedMeshRenderer;
				if (distance > 50) {
					if (meshRenderer.enabled) {
						meshRenderer.enabled = false;
					}
				}
				else {
					if (!meshRenderer.enabled) {
						meshRenderer.enabled = true;
					}
				}
				position++;
			}
		}
		if (showLog) {
			Debug.Log(distance);
		}
	}

	public virtual void  Update () {
		// distance starts at 100, so the object does not move before the first EnableMesh runs at
		// 0.5 seconds, unless alwaysActive is set.
		if (distance > 50 && !alwaysActive) {
			return;
		}
		if (move && !moveAnimated && animation) {
			animation.Play(walkAnimation);
			animation.wrapMode = WrapMode.Loop;
			moveAnimated = true;
		}
		if (!move && !waitAnimated && animation) {
			animation.Play(waitAnimation);
			animation.wrapMode = WrapMode.Loop;
			waitAnimated = true;
		}
		// Exact equality works because Vector3.MoveTowards returns the target itself once it lies
		// within one step.
		if (transform.position.x == target.x) {
			if (transform.position.y == target.y) {
				if (transform.position.z == target.z) {
					currentWaypoint++;
					if (currentWaypoint > numberOfWaypoints - 1) {
						currentWaypoint = 0;
					}
					target.x = waypoints[currentWaypoint][0];
					target.y = waypoints[currentWaypoint][1];
					target.z = waypoints[currentWaypoint][2];
					if (waitTime == 0) {
						enableMove();
					}
					else {
						// Clearing moveAnimated lets the walk animation start again once
						// enableMove runs.
						move = false;
						moveAnimated = false;
						Invoke("enableMove",waitTime);
					}
				}
			}
		}
		if (move) {
			var targetVector = target - transform.position;
			var step = rotateSpeed * Time.deltaTime;
			var moveStep = moveSpeed * Time.deltaTime;
			if (rotate) {
				var forward = transform.forward;
				// Flattening both vectors limits the turn to the vertical axis.
				if (onlyRotateY) {
					forward.y = 0;
					targetVector.y = 0;
				}
				var newRotVector = Vector3.RotateTowards(forward, targetVector, step, 0);
				transform.rotation = Quaternion.LookRotation(newRotVector);
			}
			var previous = transform.position;
			transform.position = Vector3.MoveTowards(transform.position, target, moveStep);
			if (showLog) {
				Debug.Log(111);
				Debug.Log(distance);
				Debug.Log(222);
				Debug.Log(VrPlayer.transform.position.y - previous.y);
			}
			if (canRide) {
				if (distance < rideDistance) {
					// The player is carried only when within rideDistance and more than 5 units
					// above the object's previous y. Otherwise Update returns.
					if (VrPlayer.transform.position.y - previous.y <= 5) {
						return;
					}
					// previous minus the new position is the negated move, so subtracting it
					// shifts the player by exactly this frame's motion.
					var previousOffset = previous - transform.position;
					VrPlayer.transform.position = VrPlayer.transform.position - previousOffset;
				}
			}
		}
	}

	public virtual void  enableMove () {
		// Clearing waitAnimated lets the wait animation play again at the next stop.
		move = true;
		waitAnimated = false;
	}

	public virtual void  Main () {
	}
}
