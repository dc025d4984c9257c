// Stand-in for Dreamteck Splines: SplineComputer (a path through points, evaluated by percent of its length, with travel by distance) and PathGenerator (the road mesh built along it).
using System.Collections.Generic;
using UnityEngine;

namespace Dreamteck.Splines
{
	/// <summary>One evaluated point of a spline.</summary>
	public class SplineResult
	{
		public Vector3 position;
		public Vector3 direction;
	}

	/// <summary>
	/// A path through <see cref="points"/> (local to this transform), straight from point to point.
	/// Percent runs from 0 at the first point to 1 at the last, evenly by length.
	/// </summary>
	public class SplineComputer : MonoBehaviour
	{
		public Vector3[] points;

		public float CalculateLength()
		{
			float length = 0;
			for (int i = 1; i < points.Length; i++) length += Vector3.Distance(World(i - 1), World(i));
			return length;
		}

		public Vector3 EvaluatePosition(double percent)
		{
			return Evaluate(percent).position;
		}

		public SplineResult Evaluate(double percent)
		{
			float left = (float)(System.Math.Min(1, System.Math.Max(0, percent)) * CalculateLength());
			for (int i = 1; ; i++)
			{
				Vector3 a = World(i - 1), b = World(i);
				float segment = Vector3.Distance(a, b);
				if (left <= segment || i == points.Length - 1)
					return new SplineResult { position = segment > 0 ? Vector3.Lerp(a, b, left / segment) : a, direction = (b - a).normalized };
				left -= segment;
			}
		}

		/// <summary>The percent reached after going distance forward (negative: backward) from start, kept within 0..1.</summary>
		public double Travel(double start, float distance)
		{
			float length = CalculateLength();
			return length > 0 ? System.Math.Min(1, System.Math.Max(0, start + distance / length)) : start;
		}

		Vector3 World(int i)
		{
			return transform.TransformPoint(points[i]);
		}
	}

	/// <summary>Builds a flat road mesh, 10 wide in 40 segments, along the SplineComputer on this object or below it.</summary>
	public class PathGenerator : MonoBehaviour
	{
		const float size = 10f;
		const int segments = 40;

		public void Rebuild(bool sampleComputer)
		{
			var spline = GetComponentInChildren<SplineComputer>();
			var filter = GetComponentInChildren<MeshFilter>();
			if (spline == null || filter == null) return;
			var vertices = new List<Vector3>();
			var triangles = new List<int>();
			for (int i = 0; i <= segments; i++)
			{
				var r = spline.Evaluate((double)i / segments);
				var side = Vector3.Cross(Vector3.up, r.direction).normalized * (size / 2);
				vertices.Add(filter.transform.InverseTransformPoint(r.position - side));
				vertices.Add(filter.transform.InverseTransformPoint(r.position + side));
				if (i > 0) triangles.AddRange(new[] { 2 * i - 2, 2 * i, 2 * i - 1, 2 * i - 1, 2 * i, 2 * i + 1 });
			}
			var mesh = new Mesh();
			mesh.vertices = vertices.ToArray();
			mesh.triangles = triangles.ToArray();
			mesh.RecalculateBounds();
			filter.mesh = mesh;
		}
	}
}
