/*
 * Makes a parking spot fill a progress bar while the Player stays inside it. Each OnTriggerStay
 * adds speed to the Image's fillAmount, so the default 0.01 needs 100 calls. Leaving the spot
 * hides the bar and resets it to 0. A full bar reports to LevelsArchitecture and removes the spot.
 */
using UnityEngine;
using UnityEngine.UI;
public class Parking : MonoBehaviour {
	public bool last ;
	public GameObject ParkingBar;
	public bool criminal;
	public GameObject[] criminals;
	public float speed  = 0.01f;

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player") {
			ParkingBar.SetActive(true);
		}
	}
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "Player") {
			ParkingBar.SetActive(false);
			ParkingBar.GetComponent  <Image>().fillAmount = 0;
		}
	}
	void OnTriggerStay(Collider other){
		if (other.gameObject.tag == "Player") {
			// fillAmount is clamped to the range 0 to 1, so repeated additions settle on exactly
			// 1.
			if (ParkingBar.GetComponent<Image>().fillAmount == 1) {
				// Criminal spots first enable each criminal's Animator and start it walking toward
				// its LookAt anchor.
				if (criminal) {
					for (int i = 0; i < criminals.Length; i++) {
						criminals [i].gameObject.GetComponent<Animator> ().enabled = true;
						criminals [i].gameObject.GetComponent<LookAt> ().StartWalking ();
					}
				}

				// Runs before this spot deactivates itself, so the next spot that Parking_Done
				// reveals is already active.
				LevelsArchitecture.larch.Parking_Done (last);
				ParkingBar.GetComponent<Image> ().fillAmount = 0;
				ParkingBar.SetActive (false);
				this.gameObject.SetActive (false);
			} 
			else {
				ParkingBar.GetComponent<Image> ().fillAmount += speed;
			}
		}
	}

}
