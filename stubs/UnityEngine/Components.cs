// Stand-in for the game engine (UnityEngine), which no registry serves and this machine lacks:
// the components the game's scripts call. Art is a named placeholder; the speaker prints.
using System;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Material : Object { }
	public class AudioClip : Object { }

	/// <summary>Moves its object straight to the destination at speed, each frame.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool updateRotation, updatePosition;
		[NonSerialized] Vector3? destination;
		public Vector3 velocity { get; private set; }

		public bool SetDestination(Vector3 target) { destination = target; return true; }

		public void ResetPath() { destination = null; velocity = Vector3.zero; }

		internal void Move()
		{
			if (!enabled || destination == null) { velocity = Vector3.zero; return; }
			Vector3 way = destination.Value - transform.position;
			if (way.magnitude <= speed * Time.deltaTime)
			{
				transform.position = destination.Value;
				ResetPath();
				return;
			}
			velocity = way.normalized * speed;
			transform.position = transform.position + velocity * Time.deltaTime;
		}
	}

	/// <summary>Remembers the clip it plays.</summary>
	public class Animation : Behaviour
	{
		[NonSerialized] string playing;
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		/// <summary>The speaker: prints the clip's name.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (enabled && !mute && clip != null) Console.WriteLine("sound " + clip.name);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f);
		public int sortingOrder;
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace;
		[NonSerialized] Vector3[] positions = new Vector3[0];
		float startWidth, endWidth;

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Image : Behaviour
	{
		float fill = 1f;

		/// <summary>Kept between 0 and 1.</summary>
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
	}
}
