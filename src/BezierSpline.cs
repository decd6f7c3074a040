using UnityEngine;

/// <summary>
/// A chain of cubic Bezier curves over the control points (in local space: 0-1-2-3, 3-4-5-6, ...).
/// With Loop set, the chain ends where it begins.
/// </summary>
public class BezierSpline : MonoBehaviour
{
    public Vector3[] points;

    public bool Loop;

    // The point of a curve's chain: when looping, the last point is the first.
    Vector3 ControlPoint(int i)
    {
        return (Loop && i == points.Length - 1) ? points[0] : points[i];
    }

    // Finds the curve that t (0 to 1 over the whole chain) falls on, and t within it.
    int Curve(ref float t)
    {
        int curves = (points.Length - 1) / 3;
        t = Mathf.Clamp01(t) * curves;
        int i = Mathf.FloorToInt(t);
        if (i >= curves)
            i = curves - 1;
        t -= i;
        return i * 3;
    }

    public Vector3 GetPoint(float t)
    {
        int i = Curve(ref t);
        float u = 1f - t;
        Vector3 p = u * u * u * ControlPoint(i) + 3f * u * u * t * ControlPoint(i + 1) + 3f * u * t * t * ControlPoint(i + 2) + t * t * t * ControlPoint(i + 3);
        return transform.TransformPoint(p);
    }

    public Vector3 GetDirection(float t)
    {
        int i = Curve(ref t);
        float u = 1f - t;
        Vector3 d = 3f * u * u * (ControlPoint(i + 1) - ControlPoint(i)) + 6f * u * t * (ControlPoint(i + 2) - ControlPoint(i + 1)) + 3f * t * t * (ControlPoint(i + 3) - ControlPoint(i + 2));
        return (transform.TransformPoint(d) - transform.position).normalized;
    }
}
