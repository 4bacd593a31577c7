/*
 * Sets up and advances one level of play, choosing the vehicle from the level number that
 * Gameplay_Script_Handler.gsh holds. Awake publishes the static larch instance and starts
 * CutScene, which hides the gameplay buttons, may wait out a cut scene, and then calls ActualScene
 * to activate one vehicle entry, place it at a spawn point and start coroutines that show the
 * objective and the controls. Parking triggers call Parking_Done through larch: a non-last spot
 * reveals the next ParkingObjects entry and, on most levels, swaps to another vehicle, while the
 * last spot runs GameComplete. GameConstants.vehicleNo is shared state, and most methods index
 * vehicle by it, so it has to be set before they run.
 */
using System.Collections;
using UnityEngine;

public class LevelsArchitecture : MonoBehaviour {

	/// <summary>
	/// Seconds handed to TimeScript.TimerVal in Start.
	/// </summary>
	public float timerval;
	/// <summary>
	/// Assigned in Awake, and Parking reaches Parking_Done through it, so the most recently
	/// awakened LevelsArchitecture receives every parking event.
	/// </summary>
	public static LevelsArchitecture larch ;
	/// <summary>
	/// Index of the next ParkingObjects entry to reveal. It starts at 1 because entry 0 is
	/// activated when the first vehicle spawns, and Parking_Done increments it after use, so
	/// ParkVehicleInTruck reads Counter - 1 for the entry just revealed.
	/// </summary>
	public int Counter =1;

	public GameObject Truck;
	public GameObject jeep;
	public GameObject DummyTruck;

	/// <summary>
	/// Indexed by GameConstants.vehicleNo: TruckActive uses 0, JeepActive 1, TrailerTruck 2,
	/// TankActive 3, the tank-truck methods 4, shipActive 5 and BusActive 6, so the array needs at
	/// least seven entries.
	/// </summary>
	public GameObject[] vehicle; // all vehicles in Game
	public GameObject HelicopterSpawnPos;
	public GameObject HeliModal;
	public GameObject HelicopterData;
	public GameObject DummyHeli;
	public GameObject Helicopter;
	public GameObject HeliSound;
	public GameObject Helicontrol;
	public GameObject Rcccontrol;
	public GameObject HeliArrow;
	public GameObject GamePlayScript;
	public GameObject[] GpButtons;
	public GameObject RcMainCam;

	public int Total_Parkings;
	public GameObject[] ParkingObjects;
	/// <summary>
	/// Objective text passed to display_objective_dailoug_InGame after each intermediate parking.
	/// </summary>
	public string middleparking;

	/// <summary>
	/// truckspawn places vehicles at level start, and trailertruckspawn places vehicles swapped in
	/// mid-level, as well as the bus and the level 10 ship.
	/// </summary>
	public Transform truckspawn, trailertruckspawn;

	public GameObject arrow;
	public GameObject startCameraAnim;
	public GameObject resetButton;
	public GameObject SceneStart;
	public GameObject cutScene;
	public float cutSceneDelay;
	/// <summary>
	/// Copied from Gameplay_Script_Handler.gsh in Awake, so that object's static gsh must already
	/// be assigned when this Awake runs.
	/// </summary>
	public  int selectedLevel_Prefs;
	public GameObject submarine;
	public GameObject submarineControls,shipCamera;
	public GameObject[] shipGP_Buttons;
	public GameObject criminals, criminals_2;
	void Awake(){
		larch = this;
		selectedLevel_Prefs = Gameplay_Script_Handler.gsh.selectedLevel_Prefs;
		StartCoroutine (CutScene ());
	}

	/// <summary>
	/// Checks the level in order and the first match wins: 10 gives TruckActive, 6 TankActive, 4
	/// shipActive, 3 or 9 HelicopterActive, and 1 or 7 BusActive. Any other value, for example 2, 5
	/// or 8, gives JeepActive.
	/// </summary>
	public void ActualScene(){
		if (selectedLevel_Prefs == 10) {
			TruckActive ();
		}
		else if (selectedLevel_Prefs == 6 || selectedLevel_Prefs == 10) {
			TankActive ();
		} 
		else if (selectedLevel_Prefs == 4) {
			shipActive ();
		} 
		else if (selectedLevel_Prefs == 3 || selectedLevel_Prefs == 9) {
			HelicopterActive ();
		} 

		else if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 7) {
			BusActive ();
		} 
		else {
			JeepActive ();
		}
	}
	/// <summary>
	/// Levels 1 to 5 and 7 to 9 wait cutSceneDelay seconds and then replace cutScene with
	/// SceneStart. Level 6, level 10 and any other value skip the wait and start the vehicle in the
	/// same frame.
	/// </summary>
	IEnumerator CutScene(){
		ButtonsDeActive ();
		if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 2 || selectedLevel_Prefs == 3 || selectedLevel_Prefs == 4 || selectedLevel_Prefs == 5 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 8 || selectedLevel_Prefs == 9) {
                yield return new WaitForSeconds (cutSceneDelay);
                cutScene.SetActive (false);
                SceneStart.SetActive (true);
            }
		ActualScene ();
	}
    /// <summary>
    /// Shows the objective 3 s after being started, then 1 s later enables the RCC controls and
    /// buttons. It skips that step when submarineControls is active, because shipActive turns those
    /// controls on before starting this coroutine.
    /// </summary>
    IEnumerator simplestart()
    {
        yield return new WaitForSeconds(3);
        Gameplay_Script_Handler.gsh.display_objective_dailoug();
      
        yield return new WaitForSeconds(1f);
        if (!submarineControls.activeInHierarchy)
        {
            Rcccontrol.SetActive(true);

            ButtonsActive();
            if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 7)
            {
                criminals_2.SetActive(true);
            }
        }
        

    }
	void Start () {
		Gameplay_Script_Handler.gsh.GetComponent<TimeScript> ().TimerVal = timerval;
		// The guide arrow starts at the first parking spot, matching ParkingObjects[0] being
		// activated by every vehicle setup.
		arrow.GetComponent<Arrowm> ().target = ParkingObjects [0].transform;
		Debug.Log (SystemInfo.graphicsMemorySize);
		
	}
	
    
    /// <summary>
    /// On levels 1, 7, 6 and 10, shows criminals and sets its first two children walking, which
    /// needs at least two children with LookAt, then waits 5 s. Other levels wait 1 s before the
    /// completion dialog.
    /// </summary>
    IEnumerator  GameComplete()
    {
        ButtonsDeActive();
        if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 6 || selectedLevel_Prefs == 10)
        {
            criminals.SetActive(true);
            criminals.transform.GetChild(0).GetComponent<LookAt>().StartWalking();
            criminals.transform.GetChild(1).GetComponent<LookAt>().StartWalking();
            yield return new WaitForSeconds(5);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }
        
        Gameplay_Script_Handler.gsh.level_complete_dailoug();
    }
    /// <summary>
    /// Freezes the current vehicle's Rigidbody and shows its child 8. PassengerDestroy reverses
    /// both on its Bus object when a criminal reaches it. The mid-level objective appears 5 s
    /// later.
    /// </summary>
    IEnumerator ScendoryObj()
    {

        vehicle[GameConstants.vehicleNo].gameObject.GetComponent<Rigidbody>().isKinematic = true;
        vehicle[GameConstants.vehicleNo].gameObject.transform.GetChild(8).gameObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        Gameplay_Script_Handler.gsh.display_objective_dailoug_InGame(middleparking);
    }

    /// <summary>
    /// Called by Parking when a spot's bar fills. For example, with Counter at 1 a non-last call
    /// activates ParkingObjects[1], aims HeliArrow at it and leaves Counter at 2, so ParkingObjects
    /// must hold more entries than non-last spots completed.
    /// </summary>
    public void Parking_Done(bool last)
    {
        if (last)
        {
            StartCoroutine("GameComplete");
        }
        else
        {
            if (selectedLevel_Prefs ==1 || selectedLevel_Prefs == 7 || selectedLevel_Prefs == 6 || selectedLevel_Prefs == 10)
            {
                StartCoroutine(ScendoryObj());
            }
            else
            {
                Gameplay_Script_Handler.gsh.display_objective_dailoug_InGame(middleparking);
            }
    	    ParkingObjects [Counter].SetActive (true);
			HeliArrow.GetComponent<LookAtTargetController> ().Target = ParkingObjects[Counter].transform;
        	
    		Counter++;
			// Levels 2 and 8 keep the same vehicle after an intermediate spot, and every other
			// level swaps vehicles in ParkVehicleInTruck.
			if(selectedLevel_Prefs == 2 || selectedLevel_Prefs == 8){
				Debug.Log("single parking");
        }
			else{
			    //start parking vehicle in truck
					StartCoroutine(ParkVehicleInTruck());
		
			}
        }
    }

	// park vehicle in truck
	IEnumerator ParkVehicleInTruck(){
		// Chooses the vehicle swap by level: 5 or 4 goes to TrailerTruck, and 6, 10 or 8 goes to
		// TankTruckActiveMiddle. DummyTruck is hidden first in each case.
		if(selectedLevel_Prefs == 5 || selectedLevel_Prefs == 4){
			DummyTruck.SetActive (false);
			TrailerTruck ();
		}
		if(selectedLevel_Prefs == 6 || selectedLevel_Prefs == 10){
			DummyTruck.SetActive (false);
			TankTruckActiveMiddle ();
		}
		if(selectedLevel_Prefs == 8){
			DummyTruck.SetActive (false);
			TankTruckActiveMiddle ();
		}

		// Helicopter branch. The zero-second wait moves the rest to a later frame. The jeep and
		// DummyHeli are hidden, HeliModal moves to its spawn point, and control passes from the
		// RCC controls and camera to Helicontrol. When HelicopterActive starts this at level
		// start, Counter is 1, so Counter - 1 selects the first spot.
		if (selectedLevel_Prefs == 3 || selectedLevel_Prefs == 9) {
					yield return new WaitForSeconds(0);
					 jeep.SetActive (false);
                    DummyHeli.SetActive(false);
                    HelicopterData.SetActive (true);
                    HeliModal.transform.position = HelicopterSpawnPos.transform.position;
                    HeliModal.transform.rotation = HelicopterSpawnPos.transform.rotation;
                    Helicontrol.SetActive(true);
                Rcccontrol.SetActive(false);
                RcMainCam.SetActive(false);
			
		    Helicopter.gameObject.transform.GetChild (0).gameObject.SetActive (true);
			ParkingObjects[Counter - 1].SetActive (true);
			HeliArrow.GetComponent<LookAtTargetController> ().Target = ParkingObjects[Counter - 1].transform;
            ShipButtonsActive();
            if (selectedLevel_Prefs == 3 || selectedLevel_Prefs == 9) {
                       StartCoroutine(notSompleStart());	
                    }
					
				}
		// Level 10 has already switched to vehicle 4 in TankTruckActiveMiddle above, and
		// shipActive then moves vehicleNo to 5 and places the ship at trailertruckspawn.
		if (selectedLevel_Prefs == 10)
		{
			Truck.SetActive(false);
			shipActive();
		}
		resetButton.SetActive (false);
	}

   
    /// <summary>
    /// Helicopter levels skip the ground-vehicle spawn and go straight to the helicopter branch of
    /// ParkVehicleInTruck.
    /// </summary>
    public void HelicopterActive(){
		
			StartCoroutine (ParkVehicleInTruck());
				
	}
    
	public void ButtonsActive(){
		for (int i = 0; i < GpButtons.Length ; i++) {
			GpButtons [i].SetActive (true);
		}
	}
    public void ShipButtonsActive()
    {
        for (int i = 0; i < shipGP_Buttons.Length; i++)
        {
            shipGP_Buttons[i].SetActive(true);
        }
    }

    public void ButtonsDeActive(){
        for (int i = 0; i < GpButtons.Length ; i++) {
            GpButtons [i].SetActive (false);
        }
    }
    /// <summary>
    /// Used by JeepActive and TankActive, which do not enable the camera themselves. After 3 s it
    /// hides child 7 of the current vehicle, makes RcMainCam follow it, and sets the far clip to
    /// 250 when graphics memory is 256 MB or less and to 500 above that.
    /// </summary>
    IEnumerator CameraAnim(){
        yield return new WaitForSeconds(3);

        vehicle[GameConstants.vehicleNo].gameObject.transform.GetChild(7).gameObject.SetActive(false);
        RcMainCam.SetActive(true);
        RcMainCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle[GameConstants.vehicleNo]);

        if (SystemInfo.graphicsMemorySize <= 256)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
        }
        else if (SystemInfo.graphicsMemorySize > 256)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
        }
        

    }
    /// <summary>
    /// Acts on whichever vehicle vehicleNo currently selects, which must carry an
    /// RCC_CarControllerV3.
    /// </summary>
    public void ResetVehicle()
    {
        vehicle[GameConstants.vehicleNo].GetComponent<RCC_CarControllerV3>().ResetCar();
    }
    /// <summary>
    /// Except on level 10, which arrives here mid-level, this also starts notSompleStart. Submarine
    /// controls are enabled before simplestart checks them, so the RCC controls stay off for the
    /// ship.
    /// </summary>
    public void shipActive()
    {
        if(selectedLevel_Prefs != 10) 
        StartCoroutine(notSompleStart());

        GameConstants.vehicleNo = 5;
        vehicle[GameConstants.vehicleNo].SetActive(true);
        shipCamera.SetActive(true);
        Rcccontrol.SetActive(false);
        ShipButtonsActive();
        submarineControls.SetActive(true);
        if (selectedLevel_Prefs == 10)
        {
           vehicle[GameConstants.vehicleNo].transform.position = trailertruckspawn.position;
           vehicle[GameConstants.vehicleNo].transform.eulerAngles = trailertruckspawn.transform.eulerAngles;

        }
        else
        {
         vehicle[GameConstants.vehicleNo].transform.position = truckspawn.position;
         vehicle[GameConstants.vehicleNo].transform.eulerAngles = truckspawn.transform.eulerAngles;

        }


        ParkingObjects[0].SetActive(true);

        StartCoroutine(simplestart());
    }
    /// <summary>
    /// Shows the objective dialog 2 s after being started, without touching any controls.
    /// </summary>
    IEnumerator notSompleStart()
    {
        yield return new WaitForSeconds(2f);
        Gameplay_Script_Handler.gsh.display_objective_dailoug();
    }
    /// <summary>
    /// Unlike the jeep and tank setups, this enables the RCC camera at once, with the same
    /// memory-based far clip.
    /// </summary>
    public void TruckActive(){
		GameConstants.vehicleNo = 0;
		vehicle [GameConstants.vehicleNo].SetActive(true);
       vehicle[GameConstants.vehicleNo].transform.position = truckspawn.position;
       vehicle[GameConstants.vehicleNo].transform.eulerAngles = truckspawn.transform.eulerAngles;
        ParkingObjects[0].SetActive(true);
        RcMainCam.SetActive(true);
        RcMainCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle[GameConstants.vehicleNo]);
        if (SystemInfo.graphicsMemorySize <= 256)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
        }
        else if (SystemInfo.graphicsMemorySize > 256)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
        }
        StartCoroutine ("simplestart");
	}
	public void JeepActive(){
		GameConstants.vehicleNo = 1;
		vehicle [GameConstants.vehicleNo].SetActive (true);

		vehicle [GameConstants.vehicleNo].transform.position = truckspawn.position;
		vehicle [GameConstants.vehicleNo].transform.eulerAngles = truckspawn.transform.eulerAngles;

		ParkingObjects[0].SetActive(true);


		StartCoroutine (CameraAnim ());
		StartCoroutine ("simplestart");
	}

	/// <summary>
	/// Level 6 tank start, with the camera following after the 3 s delay in CameraAnim.
	/// </summary>
	public void TankActive(){
		GameConstants.vehicleNo = 3;
		vehicle [GameConstants.vehicleNo].SetActive (true);
        vehicle[GameConstants.vehicleNo].transform.position = truckspawn.position;
        vehicle[GameConstants.vehicleNo].transform.eulerAngles = truckspawn.transform.eulerAngles;
        ParkingObjects[0].SetActive(true);
        StartCoroutine (CameraAnim ());
		StartCoroutine ("simplestart");
	}
	/// <summary>
	/// Level-start tank truck at truckspawn, with the camera enabled at once.
	/// </summary>
	public void TankTruckActive(){
		GameConstants.vehicleNo = 4;
			vehicle [GameConstants.vehicleNo].SetActive (true);
        vehicle[GameConstants.vehicleNo].transform.position = truckspawn.position;
        vehicle[GameConstants.vehicleNo].transform.eulerAngles = truckspawn.transform.eulerAngles;
        ParkingObjects[0].SetActive(true);
        RcMainCam.SetActive(true);
			RcMainCam.GetComponent<RCC_Camera> ().SetPlayerCar (vehicle [GameConstants.vehicleNo]);
		if (SystemInfo.graphicsMemorySize <= 256)
		{
			RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
		}
		else if (SystemInfo.graphicsMemorySize > 256)
		{
			RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
		}
		StartCoroutine ("simplestart");
	}
	/// <summary>
	/// Mid-level swap: it deactivates the vehicle selected before the index changes, then activates
	/// vehicle 4 at trailertruckspawn with a non-kinematic Rigidbody and points the camera at it.
	/// </summary>
	public void TankTruckActiveMiddle(){
		vehicle [GameConstants.vehicleNo].SetActive (false);
		GameConstants.vehicleNo = 4; 
		vehicle [GameConstants.vehicleNo].SetActive (true);
		vehicle[GameConstants.vehicleNo].transform.position = trailertruckspawn.position;
		vehicle[GameConstants.vehicleNo].transform.eulerAngles = trailertruckspawn.transform.eulerAngles;
		vehicle [GameConstants.vehicleNo].GetComponent<Rigidbody> ().isKinematic = false;
		RcMainCam.SetActive (true);
		RcMainCam.GetComponent<RCC_Camera> ().SetPlayerCar (vehicle [GameConstants.vehicleNo]);
		if (SystemInfo.graphicsMemorySize <= 256)
		{
			RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
		}
		else if (SystemInfo.graphicsMemorySize > 256)
		{
			RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
		}
	}


	/// <summary>
	/// Same swap pattern for vehicle 2, but it leaves RcMainCam's active state unchanged.
	/// </summary>
	public void TrailerTruck(){
		vehicle [GameConstants.vehicleNo].SetActive (false);
		GameConstants.vehicleNo = 2; 
		vehicle [GameConstants.vehicleNo].SetActive (true);


		vehicle [GameConstants.vehicleNo].transform.position = trailertruckspawn.position;
		vehicle [GameConstants.vehicleNo].transform.eulerAngles = trailertruckspawn.transform.eulerAngles;

		RcMainCam.GetComponent<RCC_Camera> ().SetPlayerCar (vehicle [GameConstants.vehicleNo]);
		if (SystemInfo.graphicsMemorySize <= 256)
		{
			RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
		}
		else if (SystemInfo.graphicsMemorySize > 256)
		{
			RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
		}

	}
	/// <summary>
	/// Levels 1 and 7 use vehicle 6, placed at trailertruckspawn rather than truckspawn, and its
	/// far clip plane is left at its existing value.
	/// </summary>
	public void BusActive(){

        Debug.Log("bus level");
	
        GameConstants.vehicleNo = 6;
        vehicle[GameConstants.vehicleNo].SetActive(true);
        vehicle[GameConstants.vehicleNo].SetActive(true);
        RcMainCam.SetActive(true);

        vehicle[GameConstants.vehicleNo].transform.position = trailertruckspawn.position;
        vehicle[GameConstants.vehicleNo].transform.eulerAngles = trailertruckspawn.transform.eulerAngles;

        RcMainCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle[GameConstants.vehicleNo]);
        ParkingObjects[0].SetActive(true);

        StartCoroutine("simplestart");
    }

}
