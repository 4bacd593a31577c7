/*
 * Reads standard input one line at a time until it ends, and hands each line to Command. Command
 * maps the first word to an action on the loaded scene: click a button, press a key, run frames,
 * move the vehicle in play, load a scene or list the active objects. Scenes.Register must come
 * before the first load, because loading looks the scene name up among the registered builders.
 * The tests also call Command and read what it prints.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads "MainMenu", then runs one typed command a line until input ends.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene("MainMenu");
		for (string line; (line = Console.ReadLine()) != null;) {
			Command(line);
		}
	}

	public static void Command(string line)
	{
		// Splits at the first space only, so everything after the command word becomes one
		// argument. An empty line gives a lone empty word and falls through to the help text.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		if (words[0] == "click") {
			Click(arg);
		}
		else if (words[0] == "key" && Enum.TryParse(arg, out KeyCode key)) {
			// Press marks the key for frame + 1, and the single frame run next is the only one in
			// which GetKeyDown reports it.
			Engine.Press(key);
			Engine.Run(0.02f);
		}
		else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			// Run turns seconds into round(seconds / 0.02) frames: 2.1 gives 105 frames and 0.01
			// gives none. A number that fails to parse falls through to the help text.
			Engine.Run(seconds);
		}
		else if (words[0] == "drive") {
			Drive(arg);
		}
		else if (words[0] == "load") {
			SceneManager.LoadScene(arg);
		}
		else if (words[0] == "show") {
			Show();
		}
		else {
			Console.WriteLine("commands: click NAME, key Escape, wait SECONDS, drive NAME, load SCENE, show");
		}
	}

	/// <summary>A Button's onClick runs only while it is interactable.</summary>
	static void Click(string name)
	{
		GameObject ui = GameObject.Find(name);
		Button button = ui?.GetComponent<Button>();
		if (ui == null) {
			Console.WriteLine("no active " + name);
		}
		else if (button == null || !button.interactable) {
			Console.WriteLine(name + " is not interactable");
		}
		else {
			button.onClick.Invoke();
		}
	}

	/// <summary>Moves the vehicle in play onto the target, unless its Rigidbody holds it.</summary>
	static void Drive(string name)
	{
		GameObject target = GameObject.Find(name), vehicle = GameObject.FindWithTag("Player");
		Rigidbody body = vehicle?.GetComponent<Rigidbody>();
		if (target == null || vehicle == null) {
			Console.WriteLine("no active " + (target == null ? name : "Player"));
		}
		else if (body != null && body.isKinematic) {
			Console.WriteLine(vehicle.name + " is held");
		}
		else {
			vehicle.transform.position = target.transform.position;
		}
	}

	static void Show()
	{
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			Button button = o.GetComponent<Button>();
			AudioSource audio = o.GetComponent<AudioSource>();
			Image image = o.GetComponent<Image>();
			Text text = o.GetComponent<Text>();
			Console.WriteLine(o.name + (button != null && !button.interactable ? " (not interactable)" : "")
				+ (audio != null && audio.isPlaying ? " (playing)" : "")
				+ (image != null && image.fillAmount < 1 ? " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "")
				+ (text != null ? " \"" + text.text + "\"" : ""));
		}
	}
}
