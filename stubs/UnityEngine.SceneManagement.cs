// Stand-in for Unity's scene management (namespace UnityEngine.SceneManagement), not Unity itself.
// A scene's objects come from the host: sceneBuilder builds the named scene as its file would hold it.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; }
		public int buildIndex { get; }

		public Scene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}
	}

	public static class SceneManager
	{
		public static string[] scenesInBuild = new string[0];
		public static Action<string> sceneBuilder = name => { };
		internal static Scene activeScene = new Scene("", -1);

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return activeScene; }

		// The scene loads at the end of the frame, as in Unity.
		public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }

		internal static void OnSceneLoaded() { sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single); }
	}
}
