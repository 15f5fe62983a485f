// Stand-in for the Unity engine: sprites, renderers, animators and sound. Nothing is drawn or
// heard; each keeps the state that scripts and the host read.
namespace UnityEngine
{
	/// <summary>A picture of a size in world units (at scale 1); the host makes blank ones.</summary>
	public class Sprite : Object
	{
		internal Vector2 size;

		public Sprite(string name, float width, float height)
		{
			this.name = name;
			size = new Vector2(width, height);
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
		public string sortingLayerName = "Default";

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector2 size = sprite == null ? new Vector2(0f, 0f) : sprite.size;
				return new Bounds(transform.position, new Vector3(size.x * System.Math.Abs(s.x), size.y * System.Math.Abs(s.y), 0f));
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		/// <summary>Whether the animator is in that state ("Base Layer.over").</summary>
		public bool IsName(string name) { return name == state; }
	}

	/// <summary>An animation that reaches one state: the host sets which, and after how long.</summary>
	public class Animator : Behaviour
	{
		string reached = string.Empty;
		float after, since;

		internal override void Wake()
		{
			base.Wake();
			since = Time.time;
		}

		/// <summary>The animation reaches stateName after the given seconds of game time from now, or from the copy's start.</summary>
		public void Play(string stateName, float after = 0f)
		{
			reached = stateName;
			this.after = after;
			since = Time.time;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = Time.time - since >= after ? reached : "Base Layer.Entry" };
		}
	}

	/// <summary>A silent sound of a length in seconds.</summary>
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		bool playing;
		float startedAt;

		/// <summary>Playing from Play until the clip's length has passed, or Stop or Pause.</summary>
		public bool isPlaying { get { return playing && clip != null && Time.time - startedAt < clip.length; } }

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Pause()
		{
			playing = false;
		}

		/// <summary>Plays a clip once from a new object that is removed when it ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(go, clip.length);
		}
	}
}
