// Stands in for the Unity engine's scene loading (namespace UnityEngine.SceneManagement).
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Handed in by the host: builds the named scene's objects, as scenes are not written.
		public static Action<string> Builder;
		// The name of the scene loaded last.
		public static string Active;

		// Destroys every object that DontDestroyOnLoad did not keep, then builds the named scene.
		public static void LoadScene(string sceneName)
		{
			foreach (var g in GameObject.All.ToArray()) {
				if (g.transform.parent == null && !g.kept) {
					Object.Destroy(g);
				}
			}
			Active = sceneName;
			Builder(sceneName);
		}
	}
}
