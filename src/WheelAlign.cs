/*
 * Places a wheel mesh to match its WheelCollider. It casts down from the collider centre to find
 * the ground, and with no ground it hangs the wheel at full suspension travel. The wheel's
 * rotation adds the accumulated spin and the steer angle to the collider's rotation.
 */
using UnityEngine;
using PathologicalGames;

public class WheelAlign : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;
	GameObject SlipPrefab;
	public float RotationValue;
	void Updateasdasd()
	{
		RaycastHit _hit;
		// object to query info (such as collider hit)
		Vector3 _ColliderCenterPoint;
		// used later to figure out the center of the wheel
		_ColliderCenterPoint=CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

		if(Physics.Raycast(_ColliderCenterPoint,-CorrespondingCollider.transform.up,out _hit,CorrespondingCollider.suspensionDistance+CorrespondingCollider.radius))
		{
			// A hit sets the wheel centre one radius above the contact point.
			transform.position = _hit.point+CorrespondingCollider.transform.up*CorrespondingCollider.radius;

		}
		else
		{
			transform.position= _ColliderCenterPoint- CorrespondingCollider.transform.up*CorrespondingCollider.suspensionDistance;
		}

	transform.rotation=CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue,CorrespondingCollider.steerAngle,0);	

	// Multiplying rpm by 6 converts it to degrees per second, since 360 degrees divided by 60
	// seconds is 6. At 100 rpm, a 0.02-second frame adds 12 degrees.
	RotationValue += CorrespondingCollider.rpm*6*Time.deltaTime;

	}
}
