// Stand-in for the engine's rendering objects (outside code, not in this repository): Camera,
// Renderer/MeshRenderer, Material, MaterialPropertyBlock, Shader, Mesh, Gizmos and the
// UnityEngine.Rendering enums. Nothing is drawn: Camera.Render leaves its target
// as it is and Gizmos draw nothing; the objects hold their data.
namespace UnityEngine {
	using System.Collections.Generic;
	using System.Linq;

	public class Camera : Behaviour {
		public RenderTexture targetTexture { get; set; }

		/// <summary>Drawing is not rebuilt: the target texture is left as it is.</summary>
		public void Render() {
		}
	}

	public class Renderer : Component {
		Material ownMaterial;

		readonly MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();

		public int sortingOrder { get; set; }

		public Material sharedMaterial { get; set; }

		/// <summary>The renderer's own material: a copy of the shared one, made when first asked.</summary>
		public Material material {
			get {
				if (this.ownMaterial == null && this.sharedMaterial != null) {
					this.ownMaterial = new Material(this.sharedMaterial);
					this.sharedMaterial = this.ownMaterial;
				}
				return this.ownMaterial;
			}
			set { this.ownMaterial = this.sharedMaterial = value; }
		}

		public void GetPropertyBlock(MaterialPropertyBlock properties) {
			properties.CopyFrom(this.propertyBlock);
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties) {
			this.propertyBlock.CopyFrom(properties);
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class Shader : Object {
		static readonly Dictionary<string, int> PropertyIds = new Dictionary<string, int>();

		public static int PropertyToID(string name) {
			lock (PropertyIds) {
				if (!PropertyIds.TryGetValue(name, out var id)) {
					PropertyIds[name] = id = PropertyIds.Count + 1;
				}
				return id;
			}
		}
	}

	/// <summary>Named shader properties (textures, numbers) keyed by Shader.PropertyToID.</summary>
	public class MaterialPropertyBlock {
		readonly Dictionary<int, object> values = new Dictionary<int, object>();

		public void Clear() {
			this.values.Clear();
		}

		internal void CopyFrom(MaterialPropertyBlock other) {
			this.values.Clear();
			foreach (var pair in other.values) {
				this.values[pair.Key] = pair.Value;
			}
		}

		public void SetTexture(string name, Texture value) {
			this.values[Shader.PropertyToID(name)] = value;
		}

		public Texture GetTexture(string name) {
			return this.Get<Texture>(name);
		}

		public void SetFloat(string name, float value) {
			this.values[Shader.PropertyToID(name)] = value;
		}

		public float GetFloat(string name) {
			return this.Get<float>(name);
		}

		T Get<T>(string name) {
			return this.values.TryGetValue(Shader.PropertyToID(name), out var value) && value is T typed ? typed : default(T);
		}
	}

	public class Material : Object {
		readonly MaterialPropertyBlock properties = new MaterialPropertyBlock();

		public Material(Shader shader) {
			this.shader = shader;
		}

		public Material(Material source) {
			this.shader = source.shader;
			this.name = source.name;
			this.properties.CopyFrom(source.properties);
		}

		public Shader shader { get; set; }

		public void SetInt(string name, int value) {
			this.properties.SetFloat(name, value);
		}

		public int GetInt(string name) {
			return (int)this.properties.GetFloat(name);
		}
	}

	/// <summary>Mesh data as set; SetTriangles refuses indices beyond the vertex count, like the engine.</summary>
	public class Mesh : Object {
		Vector3[] meshVertices = new Vector3[0];

		Vector2[] meshUv = new Vector2[0];

		int[] meshTriangles = new int[0];

		public Vector3[] vertices {
			get { return (Vector3[])this.meshVertices.Clone(); }
		}

		public Vector2[] uv {
			get { return (Vector2[])this.meshUv.Clone(); }
		}

		public int[] triangles {
			get { return (int[])this.meshTriangles.Clone(); }
		}

		public void SetVertices(List<Vector3> inVertices) {
			this.meshVertices = inVertices.ToArray();
		}

		public void SetUVs(int channel, List<Vector2> uvs) {
			if (channel == 0) {
				this.meshUv = uvs.ToArray();
			}
		}

		public void SetTriangles(List<int> inTriangles, int submesh) {
			if (inTriangles.Count % 3 != 0 || inTriangles.Any(i => i < 0 || i >= this.meshVertices.Length)) {
				Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
				return;
			}
			this.meshTriangles = inTriangles.ToArray();
		}
	}

	/// <summary>Debug drawing; nothing is drawn.</summary>
	public static class Gizmos {
		public static Color color { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to) {
		}

		public static void DrawSphere(Vector3 center, float radius) {
		}

		public static void DrawWireCube(Vector3 center, Vector3 size) {
		}
	}
}

namespace UnityEngine.Rendering {
	public enum ColorWriteMask {
		Alpha = 1,
		Blue = 2,
		Green = 4,
		Red = 8,
		All = 15
	}

	public enum CompareFunction {
		Disabled,
		Never,
		Less,
		Equal,
		LessEqual,
		Greater,
		NotEqual,
		GreaterEqual,
		Always
	}

	public enum StencilOp {
		Keep,
		Zero,
		Replace,
		IncrementSaturate,
		DecrementSaturate,
		Invert,
		IncrementWrap,
		DecrementWrap
	}
}
