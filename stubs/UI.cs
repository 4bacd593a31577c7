// Stand-in for the Unity engine's UI, events and scene loading, as the game's scripts call them. Not Unity itself.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call)
		{
			calls += call;
		}

		public void Invoke()
		{
			calls?.Invoke();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;

		/// <summary>Kept within 0..1, as Unity does.</summary>
		public float fillAmount {
			get => fill;
			set => fill = Math.Clamp(value, 0, 1);
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At once; the host uses it for the first scene.</summary>
		public static void LoadScene(string sceneName)
		{
			Engine.Load(sceneName);
		}

		/// <summary>At the start of the next frame.</summary>
		public static void LoadSceneAsync(string sceneName)
		{
			Engine.pending = sceneName;
		}
	}
}
