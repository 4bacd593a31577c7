/*
 * Runs the main menu and level selection, including ads and in-app purchases. Unlock progress is a
 * count of playable level buttons stored in PlayerPrefs under GameConstants.unlockLevelPref. Both
 * the normal play path and the rewarded-video path write GameConstants.currentLevelPref and load
 * the "Level1" scene. The class implements IGSSInAppPurchases so that
 * GSSInAppPurchases.PurchaseItem can report back through PurchaseSuccessful or PurchaseFailed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Collections;
using System;

public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases {

	
	public GameObject PlayButton;
	public GameObject inAppSheet;
	public GameObject RemoveAdsButton;
	public GameObject loadingScreenObject;
	public GameObject main_menu_screen;
	public GameObject level_selection;
	public GameObject unlockAllButton;
	public GameObject restore;
	/// <summary>
	/// Static, so the count persists across scene loads for the session, and PlayLevel shows an ad
	/// on its odd values.
	/// </summary>
	public static int levelAd =0;
	public GameObject[] level;

	public int playerPrefUnlockValue;

	Color aplhaValue;
	Image img;
	public soundManagerGamePlay soundManagerGamePlayhandler;
	public AudioSource ButtonClick;
	public GameObject RateusDialoge;
	public GameObject Setting;
	public GameObject aboutus;
	public GameObject lockImage;
	public GameObject consoli;
	/// <summary>
	/// Set true by playButton and false by backButton.
	/// </summary>
	public bool inLevelSelection,usingSingle_LoadingScreen;

    void Awake()
    {
        consoli.SetActive(true);
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        
    }
    /// <summary>
    /// Restores normal time scale and clears the watch-video flag each time the menu is enabled.
    /// OnDisable removes the same handler, so AwardUser never runs twice for one reward.
    /// </summary>
    void OnEnable ()
	{
        Time.timeScale = 1;
        GameConstants.isWatchVideoPlayLevel = false;
        ConsoliAds.onRewardedVideoAdCompletedEvent += AwardUser;
    }
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= AwardUser;
    }
    IEnumerator showBanner()
    {
       yield return new WaitForSeconds(3);
      ConsoliGSSUtills.showBanner();
    }
    /// <summary>
    /// On first launch the banner is delayed 3 s, and on later returns to the menu it is shown at
    /// once.
    /// </summary>
    void Start()
	{
        if (GameConstants.GameJustStarted)
        {
            GameConstants.GameJustStarted = false;
            StartCoroutine(showBanner());
        }
        else
        {
            ConsoliGSSUtills.showBanner();
        }
		soundManagerGamePlayhandler.PlayMainMenuMusic();
	}
	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive (true);
		yield return new WaitForSeconds (5);

		loadingScreenObject.SetActive (false);

	}
	void Update(){
        // Escape, the Android back key, triggers the exit ad only while the main menu screen is
        // showing.
        if(Input.GetKeyDown(KeyCode.Escape) && main_menu_screen.activeSelf)
		{
            ConsoliGSSUtills.showExitAd();
		}
    }
    public void rateUSButton()
    {
        RateusDialoge.SetActive(true);
    }

    public void SettingClicked(){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		Setting.SetActive (true);
	}
	public void SettingClickedOff(){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		Setting.SetActive (false);
	}
	public void AboutUsOff(){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		aboutus.SetActive (false);
	}
	public void AboutUsClicked(){
		soundManagerGamePlayhandler.playButtonClickedSound ();
		aboutus.SetActive (true);
	}
	//InApp works Code
	public void PurchaseSuccessful( string Id)
	{
		// SKU 0 removes ads. SKU 1 stores level.Length as the unlock count, which is the highest
		// count levelCheck's loop can index, and then refreshes the buttons. An unknown id changes
		// nothing.
		if( Id.Equals( GSSInAppPurchases.instance.SKUS[ 0 ].ID ) )
		{
			
			RemoveAdsButton.SetActive( false );
            Debug.Log("remove ads succees");
			ConsoliGSSUtills.removeAds();
            ConsoliGSSUtills.logScreen("Remove Ads Inapp");
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            Debug.Log("unlock trucks succees");
            unlockAllButton.SetActive(false);
           
            ConsoliGSSUtills.logScreen("unlock all Inapp");
            PlayerPrefs.SetInt(GameConstants.unlockLevelPref, level.Length);
            level_selection_initaliztion();
        }
    }
    public void RemoveAdsButtonPressed()
	{
		soundManagerGamePlayhandler.playButtonClickedSound ();
		handlerIAPItem (GSSInAppPurchases.instance.SKUS [0].ID);
	}
	public void UnlockAllButtonPressed()
	{
        soundManagerGamePlayhandler.playButtonClickedSound();
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[1].ID);
	}
	/// <summary>
	/// A failed purchase leaves the menu unchanged.
	/// </summary>
	public void PurchaseFailed( string sku )
	{
	}

	public void handlerIAPItem( string id )
	{
		// Passing this registers the menu as the listener that receives the purchase result.
		GSSInAppPurchases.PurchaseItem( id, this );
	}

	public void playButton()
	{
		soundManagerGamePlayhandler.playButtonClickedSound ();
		soundManagerGamePlayhandler.StopMainMenuMusic ();
		soundManagerGamePlayhandler.PlaySelectionScreenMusic ();
		main_menu_screen.SetActive (false);
		level_selection.SetActive (true);
		inLevelSelection = true;
		level_selection_initaliztion ();
		
	}
	public void ButtonTruckSelection()
	{
		soundManagerGamePlayhandler.playButtonClickedSound ();
		soundManagerGamePlayhandler.MainMenuMusic.Stop ();
		soundManagerGamePlayhandler.PlaySelectionScreenMusic ();
		level_selection.SetActive (false);
	}
	public void level_selection_initaliztion()
	{
		Time.timeScale = 1;
		// The default of 1 means the first level counts as unlocked on a fresh install.
		if (PlayerPrefs.GetInt (GameConstants.unlockLevelPref, 1) >= level.Length) {
			unlockAllButton.SetActive (false);
		}
		levelCheck ();
	}

	public void levelCheck()
	{
		// For example, a stored value of 3 enables level[0] to level[2] and hides the first two
		// child images of each. Buttons beyond the count are left as they are.
		playerPrefUnlockValue =  PlayerPrefs.GetInt (GameConstants.unlockLevelPref, 1);
		for (int i = 0; i < playerPrefUnlockValue; i++) {
			level [i].GetComponent<Button>().interactable = true;
			level [i].transform.GetChild (0).GetComponent<Image> ().enabled = false;
            level[i].transform.GetChild(1).GetComponent<Image>().enabled = false;
        }
	}

	public void PlayLevel(int levelNumber)
	{
        // The first call makes this 1 and shows an ad, the second makes it 2 and skips the ad, and
        // the third shows one again.
        levelAd++;
        if (levelAd % 2 == 1)
        {
            ConsoliGSSUtills.showAd(5);
        }
        soundManagerGamePlayhandler.playButtonClickedSound ();
		loadingScreenObject.SetActive (true);
		PlayerPrefs.SetInt (GameConstants.currentLevelPref, levelNumber);
		
		SceneManager.LoadSceneAsync ("Level1");
	}

	public void backButton()
	{
		soundManagerGamePlayhandler.playButtonClickedSound ();
		soundManagerGamePlayhandler.PlayMainMenuMusic ();
		soundManagerGamePlayhandler.StopSelectionScreenMusic ();
		main_menu_screen.SetActive (true);
		level_selection.SetActive (false);
		inLevelSelection = false;
	}
	/// <summary>
	/// Uses the level stored by WatchVideoClicked and flags the load as a video-unlocked play.
	/// </summary>
	public void PlayWatchVideoLevel()
	{
		GameConstants.isWatchVideoPlayLevel = true;
		loadingScreenObject.SetActive (true);
		PlayerPrefs.SetInt (GameConstants.currentLevelPref, levelno);
		SceneManager.LoadSceneAsync ("Level1");
	}
	int levelno;
	public GameObject videoNotAvailable;

	/// <summary>
	/// Keeps the level number for AwardUser, then shows the rewarded video if placement 4 reports
	/// one available. Otherwise it shows a notice for 1.5 s.
	/// </summary>
	public void WatchVideoClicked(int levelNumber)
	{
        soundManagerGamePlayhandler.playButtonClickedSound();
        levelno = levelNumber;
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(4)){
            ConsoliGSSUtills.showRewardedVideo();
        }
        else
        {
            videoNotAvailable.SetActive(true);
            Debug.Log("Video Not Available");
            StartCoroutine(HideVideoNotAvailable());
        }
    }
    IEnumerator HideVideoNotAvailable()
    {
        yield return new WaitForSeconds(1.5f);
        videoNotAvailable.SetActive(false);
    }
    /// <summary>
    /// Called by the rewarded-video completion event subscribed in OnEnable, and starts the stored
    /// level.
    /// </summary>
    private void AwardUser()
    {
        PlayWatchVideoLevel();
    }
    /// <summary>
    /// Opens the privacy policy page in the system browser.
    /// </summary>
    public void PolicyButton(){
		Application.OpenURL ("http://studio.example/privacy.html");
	}
}
