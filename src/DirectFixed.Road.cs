using UnityEngine;

public partial class DirectFixed {
	/// <summary>
	/// Puts into result the point of the triangle's middle line (GetTriangleMiddleLine) nearest to
	/// hitPoint, and into o.x the rate along that line, from 0 at its start to 1 at its end.
	/// </summary>
	void CountRateInTheRoad (Transform tf, Mesh m, Vector3 hitPoint, int a, int b, int c, ref Vector4 o, ref Vector3 result) {
		Vector3[] line = GetTriangleMiddleLine(tf, m, a, b, c);
		float lengthSq = Vector3.Dot(line[1], line[1]);
		float rate = lengthSq == 0 ? 0 : Mathf.Clamp01(Vector3.Dot(hitPoint - line[0], line[1]) / lengthSq);
		o.x = rate;
		result = line[0] + line[1] * rate;
	}
}

/// <summary>The last triangle the ground ray hit: its road piece and vertex indices.</summary>
public class TriangleModel {
	public Transform tf;
	public int a;
	public int b;
	public int c;
}
