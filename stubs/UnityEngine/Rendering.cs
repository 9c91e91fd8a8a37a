// Stand-in for the Unity engine (3.x-era API): renderers, materials, textures, text, GUI textures, particles, animation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Texture mainTexture;
		public Material() { }
		public Material(Material source)
		{
			if (source == null) return;
			name = source.name; color = source.color; mainTexture = source.mainTexture;
		}
		public void Lerp(Material start, Material end, float t)
		{
			t = Mathf.Clamp01(t);
			color = start.color + (end.color - start.color) * t;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		bool own;	// mat is this renderer's own copy
		protected internal override void OnCopied() { own = false; }	// a copy makes its own copy too
		// this renderer's own copy of the assigned material (made on first use), so tinting it tints nothing else
		public Material material
		{
			get {
				if (mat != null && !own) { mat = new Material(mat); own = true; }
				return mat;
			}
			set { mat = value; own = false; }
		}
		// its position lies inside the view of an enabled camera on a live object
		public bool isVisible
		{
			get {
				if (!enabled || !GameObject.IsLive(gameObject)) return false;
				Vector3 p = transform.position;
				foreach (Camera c in Camera.allCameras) if (c.Sees(p)) return true;
				return false;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextAsset : Object
	{
		public string text = "";
		public TextAsset(string text) { this.text = text; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		Material mat;
		// the text's material (a default one until set)
		public Material material { get { if (mat == null) mat = new Material(); return mat; } set { mat = value; } }
	}

	public class ParticleEmitter : Component { }

	public class Animation : Behaviour
	{
		public float length = 0.5f;			// how long a clip plays, in game seconds
		public Dictionary<string, float> clipLengths = new Dictionary<string, float>();	// per clip, if the host knows
		public List<string> Played = new List<string>();
		string playing; float until;
		protected internal override void OnCopied() { Played = new List<string>(); playing = null; }

		public bool Play(string name)
		{
			float l;
			if (!clipLengths.TryGetValue(name ?? "", out l)) l = length;
			playing = name; until = Time.time + l; Played.Add(name);
			return true;
		}
		public bool IsPlaying(string name) { return isPlaying && playing == name; }
		public bool isPlaying { get { return playing != null && Time.time < until; } }
	}
}
