/*
 * Keeps this object at its parent's position every frame. When a Traffic trigger enters, it
 * destroys that collider's parent after 0.1 s and toggles its own collider; when a Player trigger
 * enters, it sets PlayerCar.GameOver.
 */
using UnityEngine;
using System.Collections;

public class TrafficDestroy : MonoBehaviour
{
	private bool isCoroutineStarted;

	void Update ()
	{
	gameObject.transform.position = transform.parent.transform.position;
	}
	void OnCollisionEnter (Collision col)
	{
		print ("---------- Other Collider --------");
		if(col.transform.tag == "Traffic" && !isCoroutineStarted){
		}

		if(col.transform.tag == "Player" && !isCoroutineStarted){
		}

	}
	
	void OnTriggerEnter (Collider col)
	{

		if(col.transform.tag == "Traffic")
		{
			// The parent is removed, not just the tagged collider object.
			Destroy(col.transform.parent.gameObject, 0.1f);
			
			if(!isCoroutineStarted)
			{
			StartCoroutine(Blink());	
			}
		}
		
		if(col.transform.tag == "Player")
		{
			PlayerCar.GameOver = true;
		}
	}

	/// <summary>
	/// Switches the collider off and on three times in 0.1 s steps, about 0.6 s in all. The flag
	/// stays set afterwards, so this runs at most once per instance.
	/// </summary>
	IEnumerator Blink ()
	{
		
		isCoroutineStarted = true;
		collider.enabled = false;
		yield return new WaitForSeconds (0.1f);
		collider.enabled = true;
		yield return new WaitForSeconds (0.1f);
		collider.enabled = false;
		yield return new WaitForSeconds (0.1f);
		collider.enabled = true;
		yield return new WaitForSeconds (0.1f);
		collider.enabled = false;
		yield return new WaitForSeconds (0.1f);
		collider.enabled = true;
		yield return new WaitForSeconds (0.1f);
	}
}
