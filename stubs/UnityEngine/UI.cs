/*
 * Stand-in for Unity's UI components (UnityEngine.UI): Text, Image and InputField; no renderer.
 * They keep the values the scripts set. (UnityEngine.EventSystems is declared in Engine.cs.)
 */
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}
