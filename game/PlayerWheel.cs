/*
 * Spins the wheel about its local x axis by the player's speed: 10 units/s, step 0.02 s, radius
 * 0.5 turns it 0.4 rad ≈ 22.9° per step.
 */
using UnityEngine;

public class PlayerWheel : MonoBehaviour 
{
	public GameObject player;
	public float wheelRadius;

	void FixedUpdate ()
	{
		if(player == null) return;

		float dt = Time.fixedDeltaTime;

		float axleSpeed = player.rigidbody.velocity.magnitude;

		transform.Rotate(Vector3.right, axleSpeed * dt / wheelRadius * Mathf.Rad2Deg, Space.Self);
	}
}
