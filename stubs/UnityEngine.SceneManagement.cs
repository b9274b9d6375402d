// Stand-in for Unity's scene management (UnityEngine.SceneManagement) and for UnityEngine.Events, which
// the scripts name. A scene load takes effect at the end of the frame (see Engine).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.activeScene };
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
