// Stand-in for the Unity engine's UI and scene manager: only the members that the game's scripts call.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex) => Application.LoadLevel (sceneBuildIndex);
	}
}
