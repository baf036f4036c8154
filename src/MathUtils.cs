using UnityEngine;

public static class MathUtils
{
    /// <summary>
    /// The point of segment a-b closest to point; a when the segment has no length.
    /// </summary>
    public static Vector2 ProjectPointToLineSegment(Vector2 point, Vector2 a, Vector2 b)
    {
        var ab = b - a;
        float lengthSquared = ab.sqrMagnitude;
        if (lengthSquared == 0f)
            return a;

        float t = Mathf.Clamp01(Vector2.Dot(point - a, ab) / lengthSquared);
        return a + ab * t;
    }
}
