// Stand-in for Unity's UI components (UnityEngine.UI): nothing is drawn, they keep what the scripts set.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public bool raycastTarget = true;
	}

	public class Button : Behaviour
	{
	}
}
