// Stand-in for Unity's scene manager and UI button.
using System;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// An unknown name finds index -1, so nothing loads; Unity logs an error instead.
		/// </summary>
		public static void LoadScene(string sceneName) => Application.LoadLevel(Engine.scenes.FindIndex(s => s.name == sceneName));
	}
}

namespace UnityEngine.UI {
	public class Button : Component {
		public readonly ButtonClickedEvent onClick = new();

		public class ButtonClickedEvent {
			event Action clicked;

			public void AddListener(Action call) => clicked += call;
			public void Invoke() => clicked?.Invoke();
		}
	}
}
