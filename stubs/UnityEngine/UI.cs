// Stands in for the Unity engine's UI (namespace UnityEngine.UI): what src/ and example/ call.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Text : Component
	{
		public string text = "";
	}
}
