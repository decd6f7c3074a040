/*
 * Forms a linked chain of waypoints. Each waypoint faces its next one in Start, and any waypoint
 * flagged isStart becomes the static start; if several are flagged, the last one to wake wins. The
 * editor draws each point with a line to its next one.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    public static Waypoint start;
    public Waypoint next;
    public bool isStart;
    // Start is called before the first frame update
    void Start()
    {
        transform.LookAt(next.transform);
    }

    /// <summary>
    /// Hands a follower on to the next waypoint once it is within 6 units: at distance 5 it returns
    /// next's position, and at 7 it returns this waypoint's position.
    /// </summary>
    public Vector3 CalculateTargetPosition(Vector3 position)
    {
        if (Vector3.Distance(transform.position, position) < 6)
            return next.transform.position;
        return transform.position;
    }


    private void Awake()
    {
        if (!next)        {
            Debug.Log("This waypoint is not connected,you need to set the next waypoint!", this);
        }

        if (isStart)
        {
            start = this;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0.0f, 1.0f, 0.0f, 1.0f);
        Gizmos.DrawSphere(transform.position, 0.3f);
        if (next)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.position, next.transform.position);
        }
    }
}
