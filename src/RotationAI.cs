/*
 * Every five seconds, after a five-second delay, clears the z component of this object's rotation
 * quaternion.
 */
using UnityEngine;

public class RotationAI : MonoBehaviour
{
    private void Start()
    {
        InvokeRepeating("rot", 5, 5);
    }

    private void rot()
    {
        var rot = transform.rotation;
        rot.z = 0;
        transform.rotation = rot;
    }
}
