using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level scene's dialogs. gsh and selectedLevel_Prefs are set in Awake, before
/// LevelsArchitecture.Awake reads them.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour {
	public static Gameplay_Script_Handler gsh;
	const int lastLevel = 10;
	public int selectedLevel_Prefs;
	public GameObject objectiveDialog, inGameObjectiveDialog, levelCompleteDialog;
	public Text inGameObjectiveText;

	void Awake () {
		gsh = this;
		selectedLevel_Prefs = PlayerPrefs.GetInt (GameConstants.currentLevelPref, 1);
	}
	public void display_objective_dailoug () {
		objectiveDialog.SetActive (true);
	}
	public void display_objective_dailoug_InGame (string text) {
		inGameObjectiveText.text = text;
		inGameObjectiveDialog.SetActive (true);
	}
	/// <summary>
	/// Opens the next level, never lowering what is open and never past the last level, because
	/// Menus_Script_Handler.levelCheck must not get more than its level count.
	/// </summary>
	public void level_complete_dailoug () {
		levelCompleteDialog.SetActive (true);
		int next = System.Math.Min (selectedLevel_Prefs + 1, lastLevel);
		if (next > PlayerPrefs.GetInt (GameConstants.unlockLevelPref, 1)) {
			PlayerPrefs.SetInt (GameConstants.unlockLevelPref, next);
		}
	}
}
