/*
 * Holds the three audio sources that the menu builder assigns. Each method starts or stops exactly
 * one of them, and none checks first that its field was set.
 */
using UnityEngine;

/// <summary>
/// The menu's music and the button click.
/// </summary>
public class soundManagerGamePlay : MonoBehaviour {
	public AudioSource MainMenuMusic, SelectionScreenMusic, ButtonClick;

	public void PlayMainMenuMusic () {
		MainMenuMusic.Play ();
	}
	public void StopMainMenuMusic () {
		MainMenuMusic.Stop ();
	}
	public void PlaySelectionScreenMusic () {
		SelectionScreenMusic.Play ();
	}
	public void StopSelectionScreenMusic () {
		SelectionScreenMusic.Stop ();
	}
	public void playButtonClickedSound () {
		ButtonClick.Play ();
	}
}
