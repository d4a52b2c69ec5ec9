// Stand-in for the Unity engine, not the engine itself: cameras, sound, particles, materials,
// projectors and UI keep their state for the host's screen and draw nothing. The editor's
// attributes are plain markers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// In this stub material and sharedMaterial are one object, unlike Unity, where reading
	/// material gives the renderer its own copy of the shared material.
	/// </summary>
	public class Camera : Behaviour
	{
	}

	public class Animator : Behaviour
	{
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		internal float time;

		public void Rewind() => time = 0;

		public void Play() => isPlaying = true;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public float startSize = 1;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public class Texture2D : Object
	{
	}

	public class Material : Object
	{
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

		// The "_Color" property.
		public Color color
		{
			get => colors.TryGetValue("_Color", out Color c) ? c : Color.white;
			set => SetColor("_Color", value);
		}

		public void SetColor(string propertyName, Color value) => colors[propertyName] = value;

		public void SetTexture(string propertyName, Texture2D value) => textures[propertyName] = value;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		public Material sharedMaterial
		{
			get => material;
			set => material = value;
		}
	}

	public class Projector : Behaviour
	{
		public Material material = new Material();
		public float orthoGraphicSize = 1;
	}

	public class Canvas : Behaviour
	{
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color;
	}

	public class Text : Component
	{
		public string text = "";
	}
}
