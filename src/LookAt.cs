/*
 * Walks a character toward a scene anchor once StartWalking is called. Start looks up
 * "BusPivotLookAt", or "PivotForSeeing" for destination-stand characters, and caches the Animator.
 * From then on, Update moves the character forward and turns it toward the anchor every frame, and
 * nothing in this script stops it.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

    public bool isDestinationStand;
    Transform objectToLook;
    public Animator anim;
   bool loookAt;

	// Use this for initialization
	void Start () {
        if (!isDestinationStand)
        {
            objectToLook = GameObject.Find("BusPivotLookAt").transform;
        }
        else
        {
            objectToLook = GameObject.Find("PivotForSeeing").transform;
        }
		anim = GetComponent<Animator> ();
	}
    public void StartWalking()
    {
        // Sets the Animator's "Walk" bool, so the walk animation runs while Update moves the
        // transform.
        anim.SetBool("Walk", true);
       loookAt = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (loookAt)
        {
            // At 2 units per second along the facing direction, this is about 0.033 units per
            // frame at 60 fps.
            this.transform.Translate(Vector3.forward * Time.deltaTime * 2);

            // Turning after the step makes the next frame's step head toward the anchor.
            this.transform.LookAt(objectToLook);
        }
    }

}
