/*
 * Stand-in for Unity's smaller components and assets (UnityEngine): Animator, AudioSource,
 * AudioClip, Light, Renderer, LineRenderer, Material, Texture, Texture2D, RenderTexture, Sprite
 * and Handheld; no renderer and no audio. They keep the values the scripts give them. The
 * Animator runs no state machine: its parameters are kept by name, and Play sets the current
 * state, whose tag is taken to be its name.
 */
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		readonly Dictionary<int, string> states = new Dictionary<int, string>();

		public bool GetBool(string name) { return GetFloat(name) != 0f; }
		public void SetBool(string name, bool value) { parameters[name] = value ? 1f : 0f; }
		public int GetInteger(string name) { return (int)GetFloat(name); }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out float v) ? v : 0f; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		public void Play(string stateName) { Play(stateName, -1); }
		public void Play(string stateName, int layer) { states[layer < 0 ? 0 : layer] = stateName; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(states.TryGetValue(layerIndex, out string s) ? s : "");
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
		public bool IsTag(string tag) { return state == tag; }
	}

	public class AudioClip : Object
	{
		// A stand-in clip is always loaded.
		public bool isReadyToPlay { get { return true; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color color { get { return GetColor("_Color"); } set { colors["_Color"] = value; } }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }

		internal Material Copy()
		{
			var m = new Material { name = name };
			foreach (var pair in colors) m.colors[pair.Key] = pair.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		// As in Unity, a clone shares the original's material until it first asks for its own.
		[SerializeField] Material mat;
		bool own;

		public Material material
		{
			get
			{
				if (!own) { mat = mat is null ? new Material() : mat.Copy(); own = true; }
				return mat;
			}
		}
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public static Texture2D whiteTexture { get; } = new Texture2D { name = "UnityWhite" };
	}

	public class RenderTexture : Texture { }

	public class Sprite : Object { }

	public static class Handheld
	{
		public static void Vibrate() { Host.Vibrations++; }
	}
}
