// Stand-in for the Unity engine, written from the calls of the scripts in src/: the UI text and its
// shadow. They keep what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public int fontSize = 14;
	}

	public class Shadow : Behaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
	}
}
