/*
 * Stand-in for Unity's immediate-mode drawing (UnityEngine): GUI, Graphics, Gizmos, Event and
 * EventType; no renderer. The settings keep their values and the draw calls draw nothing. The
 * host calls OnGUI once a frame, as the repaint, so Event.current is a Repaint event.
 */
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public enum EventType { Repaint = 7 }

	public class Event
	{
		public static Event current { get; } = new Event();
		public EventType type = EventType.Repaint;
	}
}
