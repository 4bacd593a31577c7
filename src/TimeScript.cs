using UnityEngine;

/// <summary>
/// The level timer: TimerVal counts down with game time and stops at 0.
/// </summary>
public class TimeScript : MonoBehaviour {
	public float TimerVal;

	void Update () {
		TimerVal = System.Math.Max (TimerVal - Time.deltaTime, 0);
	}
}
