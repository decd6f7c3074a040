// Stand-in for Simple Waypoint System's splineMove (SWS): moves its object along the path points
// that the scene gives it, at speed units per second, facing along the path.
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] path;
        public float speed = 5;
        /// <summary>Starts moving in Start, as the traffic does.</summary>
        public bool onStart;
        /// <summary>Goes round the path, back to its first point, without end.</summary>
        public bool loop;
        public Tween tween;

        void Start()
        {
            if (onStart) StartMove();
        }

        public void StartMove()
        {
            Vector3[] points = path;
            if (loop)
            {
                points = new Vector3[path.Length + 1];
                path.CopyTo(points, 0);
                points[path.Length] = path[0];
            }
            float length = 0;
            for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
            tween = new Tween(transform, length / speed, null, t => Place(points, t * length));
            tween.loops = loop ? -1 : 1;
            tween.fullPosition = 0;
        }

        void Place(Vector3[] points, float distance)
        {
            for (int i = 1; i < points.Length; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (distance <= segment || i == points.Length - 1)
                {
                    Vector3 direction = points[i] - points[i - 1];
                    transform.position = points[i - 1] + direction.normalized * Mathf.Clamp(distance, 0, segment);
                    if (direction.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(direction);
                    return;
                }
                distance -= segment;
            }
        }

        /// <summary>Pauses until Resume.</summary>
        public void Pause(float seconds = 0)
        {
            if (tween != null) tween.paused = true;
        }

        public void Resume()
        {
            if (tween != null) tween.paused = false;
        }
    }
}
