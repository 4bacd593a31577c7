using UnityEngine;

/// <summary>
/// Turns its object to face Target every frame, once a target is given.
/// </summary>
public class LookAtTargetController : MonoBehaviour {
	public Transform Target;

	void Update () {
		if (Target != null) {
			transform.LookAt (Target);
		}
	}
}
