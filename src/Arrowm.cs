using UnityEngine;

/// <summary>
/// Turns the arrow to face its target every frame.
/// </summary>
public class Arrowm : MonoBehaviour {
	public Transform target;

	void Update () {
		transform.LookAt (target);
	}
}
