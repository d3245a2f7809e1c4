// Stand-in for the Unity engine: vectors, colours, bounds and the orthographic camera.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>
		/// Channels compare exactly in this stub; Unity's == on colours allows a tiny difference.
		/// </summary>
		public static bool operator ==(Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
		public static bool operator !=(Color p, Color q) { return !(p == q); }
		public override bool Equals(object o) { return o is Color && (Color)o == this; }
		public override int GetHashCode() { return a.GetHashCode(); }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	/// <summary>Points with dot(normal, p) + distance at or above 0 are on its inner side.</summary>
	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 normal, float distance) { this.normal = normal; this.distance = distance; }
	}

	public static class GeometryUtility
	{
		/// <summary>Left, right, bottom, top, near and far planes of an orthographic camera, facing inwards.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Vector3 p = camera.transform.position;
			// The planes ignore the camera's rotation and always treat it as orthographic; Unity
			// uses both its rotation and its projection.
			float h = camera.orthographicSize, w = h * camera.pixelWidth / camera.pixelHeight;
			return new[] {
				new Plane(new Vector3(1, 0, 0), w - p.x), new Plane(new Vector3(-1, 0, 0), w + p.x),
				new Plane(new Vector3(0, 1, 0), h - p.y), new Plane(new Vector3(0, -1, 0), h + p.y),
				new Plane(new Vector3(0, 0, 1), -p.z - camera.nearClipPlane), new Plane(new Vector3(0, 0, -1), p.z + camera.farClipPlane) };
		}

		/// <summary>False when the box lies wholly outside one of the planes.</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane q in planes)
			{
				Vector3 c = bounds.center, e = bounds.extents, n = q.normal;
				float reach = c.x * n.x + c.y * n.y + c.z * n.z + Math.Abs(e.x * n.x) + Math.Abs(e.y * n.y) + Math.Abs(e.z * n.z);
				if (reach + q.distance < 0) return false;
			}
			return true;
		}
	}

	/// <summary>An orthographic camera that fills the screen.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// New cameras start orthographic here; in Unity they start perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go ? go.GetComponent<Camera>() : null; }
		}

		float UnitsPerPixel { get { return 2 * orthographicSize / pixelHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
		}
	}
}
