/*
 * Keeps this object at the wheel's ground point and shows the skid-mark object only while the
 * wheel slides sideways.
 */
using System;
using UnityEngine;

[Serializable]
public class SkidMarks : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;

	public GameObject skidMarkPrefab;

	public virtual void Start()
	{
		// The skid-mark object starts hidden until Update sees enough slip.
		skidMarkPrefab.gameObject.active = false;
	}

	public virtual void Update()
	{
		RaycastHit hitInfo = default(RaycastHit);
		Vector3 origin = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		// The ray is cast down from the wheel center over the suspension travel plus the radius.
		// On a hit, the object sits one radius above the contact; otherwise it sits at full
		// suspension extension.
		if (Physics.Raycast(origin, -CorrespondingCollider.transform.up, out hitInfo, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
		{
			transform.position = hitInfo.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
		}
		else
		{
			transform.position = origin - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
		}
		WheelHit hit = default(WheelHit);
		CorrespondingCollider.GetGroundHit(out hit);
		// Two thresholds give hysteresis. Slip above 0.8 turns the marks on and slip at or below
		// 0.75 turns them off, while a slip of 0.78 keeps the current state, which avoids flicker.
		if (Mathf.Abs(hit.sidewaysSlip) > 0.8f)
		{
			skidMarkPrefab.gameObject.active = true;
		}
		else if (Mathf.Abs(hit.sidewaysSlip) <= 0.75f)
		{
			skidMarkPrefab.gameObject.active = false;
		}
	}

	public virtual void Main()
	{
	}
}
