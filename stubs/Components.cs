// Stand-in for the Unity engine (not Unity's code): the components and assets the scripts use. Nothing is
// drawn and nothing is heard: art has a name (and a sprite a size), and audio prints what it plays.
using System;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>
		/// These are setters only here; in Unity both properties can also be read.
		/// </summary>
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }

		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

		Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(localRotation) * ((parentTransform == null ? point : parentTransform.InverseTransformPoint(point)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}

	// An orthographic camera.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		Vector3 View => new Vector3(orthographicSize * 2 * Screen.width / Screen.height, orthographicSize * 2, 1);

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 view = View;
			return transform.position + transform.rotation * new Vector3((position.x / Screen.width - 0.5f) * view.x, (position.y / Screen.height - 0.5f) * view.y, position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position), view = View;
			return new Vector3(v.x / view.x + 0.5f, v.y / view.y + 0.5f, v.z);
		}
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
		public Bounds bounds;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool ownMaterials;

		public Material sharedMaterial { set { sharedMaterials = new[] { value }; } }

		// Each renderer gets its own copies of its materials the first time they are asked for.
		public Material[] materials {
			get {
				if (!ownMaterials)
					sharedMaterials = Array.ConvertAll(sharedMaterials, m => new Material(m));
				ownMaterials = true;
				return sharedMaterials;
			}
		}

		public Material material => materials[0];
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		/// <summary>
		/// Unlike Unity, whose renderer bounds enclose the rotated sprite in world space with every
		/// parent's scale, this box ignores rotation and uses only the object's own localScale.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, Vector3.Scale(sprite.bounds.size, transform.localScale));
	}

	public class Collider : Component
	{
		public Vector3 size = Vector3.one;

		/// <summary>
		/// These collider bounds likewise ignore rotation and parent scale, unlike Unity's.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.localScale));
	}

	// No physics is simulated.
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float maxAngularVelocity = 7;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	// The loudspeaker's stand-in: each sound is a line on standard output.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		/// <summary>
		/// This stays true after Play until Stop is called; in Unity it turns false once a
		/// non-looping clip has finished.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Say("plays", clip);
		}

		public void PlayOneShot(AudioClip clip) => Say("plays once", clip);

		public void Stop()
		{
			isPlaying = false;
			Say("stops", clip);
		}

		void Say(string what, AudioClip sound)
		{
			Console.WriteLine("[audio] " + gameObject.name + " " + what + " " + (sound ? sound.name : "no clip") + " at volume " + volume + (loop ? ", looping" : ""));
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
