// Stand-in for the Unity engine's UI: an image with a fill and a text.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1f;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp (value, 0f, 1f); } }
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
