// Stand-in for the Unity engine: animation, sound, sprites, text and particles as plain state (nothing is drawn or heard).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps bools and the triggers fired so they can be read back; no animation is played.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public List<string> triggers = new List<string>();
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		internal override Component Clone()
		{
			var copy = (Animator)base.Clone();
			copy.bools = new Dictionary<string, bool>(bools);
			copy.triggers = new List<string>(triggers);
			return copy;
		}
	}

	/// <summary>A blank clip: a name and a length.</summary>
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Play prints the clip's name; it counts as playing for the clip's length unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing;
		float since;
		public void Play()
		{
			Console.WriteLine("sound: " + (clip ? clip.name : "(none)"));
			playing = clip;
			since = Engine.time;
		}
		public void Stop() { playing = false; }
		public bool isPlaying { get { return playing && clip && (loop || Engine.time < since + clip.length); } }
	}

	/// <summary>A blank sprite: a name and a size in world units.</summary>
	public class Sprite : Object
	{
		public Vector2 size;
		public Sprite(string name, Vector2 size) { this.name = name; this.size = size; }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(sprite.size.x * s.x), Math.Abs(sprite.size.y * s.y), 0));
			}
		}
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
		public Vector2 pixelOffset;
	}

	/// <summary>Plays for its duration from the moment it is made.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float born = Engine.time;
		public bool isPlaying { get { return Engine.time < born + duration; } }
		internal override Component Clone()
		{
			var copy = (ParticleSystem)base.Clone();
			copy.born = Engine.time;
			return copy;
		}
	}
}
