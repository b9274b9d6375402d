// Stand-in for the Unity engine's value types, components and terrain (UnityEngine). Sound, animation
// and rendering are not rebuilt: their components only keep what the scripts set.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public static Color green
		{
			get { return new Color(0f, 1f, 0f); }
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f); }
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
		}
	}

	[Flags]
	public enum HideFlags
	{
		HideInHierarchy = 1,
		HideInInspector = 2,
		NotEditable = 8
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
		}
	}

	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value)
		{
		}
	}

	public class MeshRenderer : Behaviour
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;

		public static Terrain activeTerrain
		{
			get { return FindObjectOfType<Terrain>(); }
		}
	}

	// Holds the splat map: the weight of each texture layer at each alphamap cell, as [y, x, layer].
	public class TerrainData : Object
	{
		public Vector3 size;
		float[,,] alphamaps = new float[0, 0, 0];

		public int alphamapWidth
		{
			get { return alphamaps.GetLength(1); }
		}

		public int alphamapHeight
		{
			get { return alphamaps.GetLength(0); }
		}

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			float[,,] cut = new float[height, width, alphamaps.GetLength(2)];
			for (int j = 0; j < height; j++)
			{
				for (int i = 0; i < width; i++)
				{
					for (int layer = 0; layer < cut.GetLength(2); layer++)
					{
						cut[j, i, layer] = alphamaps[y + j, x + i, layer];
					}
				}
			}
			return cut;
		}

		// This stand-in takes the whole splat map, at 0, 0.
		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			alphamaps = map;
		}
	}
}
