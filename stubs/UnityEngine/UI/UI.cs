// A stand-in for the Unity engine's UI, not Unity itself, with only the members that the project
// calls. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Vector4.one;
		public float fillAmount = 1;
	}
}
