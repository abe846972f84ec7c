// Stand-in for the Curvy package's CurvySpline: a polyline through its child transforms (the control
// points), read live, no curve smoothing; TF runs 0..1 by arc length.
using UnityEngine;

public class CurvySpline : MonoBehaviour
{
    public class ControlPoint
    {
        public Transform transform;
        public Vector3 Position { set { transform.position = value; } }
    }

    public ControlPoint FirstVisibleControlPoint { get { return new ControlPoint { transform = transform.GetChild(0) }; } }
    public ControlPoint LastVisibleControlPoint { get { return new ControlPoint { transform = transform.GetChild(transform.childCount - 1) }; } }

    public void RefreshImmediately(bool controlPoints, bool segments, bool force) { }

    public float Length
    {
        get
        {
            float length = 0;
            for (int i = 1; i < transform.childCount; i++)
                length += Vector3.Distance(transform.GetChild(i - 1).position, transform.GetChild(i).position);
            return length;
        }
    }

    public float DistanceToTF(float distance) { return Mathf.Clamp01(distance / Length); }

    public Vector3 Interpolate(float tf)
    {
        return Walk(tf, out _);
    }

    public Quaternion GetOrientationFast(float tf)
    {
        Walk(tf, out Vector3 direction);
        return Quaternion.LookRotation(direction);
    }

    // The point tf of the way along, and the direction of the segment it lies on.
    Vector3 Walk(float tf, out Vector3 direction)
    {
        float left = Mathf.Clamp01(tf) * Length;
        Vector3 a = transform.GetChild(0).position;
        direction = Vector3.forward;
        for (int i = 1; i < transform.childCount; i++)
        {
            Vector3 b = transform.GetChild(i).position;
            float segment = Vector3.Distance(a, b);
            direction = b - a;
            if (left <= segment && segment > 0)
                return a + direction * (left / segment);
            left -= segment;
            a = b;
        }
        return a;
    }
}
