/*
 * Runs the player car: each frame it shows the turbo effect from the shared IsTurbo flag, raises
 * engine pitch with speed and places the main camera for the chosen GameManager.CameraAngle.
 * Trigger and collision handlers apply pickups (near-miss score, extra time, turbo, bonus car) and
 * hazards. A hazard starts Blink, which sets BeforeGameOver and, 1.5 s later, GameOver. A bonus
 * car swap spawns a replacement with the same velocity, flips CameraFollow.IsBonusCar and destroys
 * this object; a CarReset trigger swaps back the same way. The static flags outlive each car
 * object, so the replacement keeps seeing them.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class PlayerCar : MonoBehaviour
{
	public GameObject Turbo_Fornt;
	/// <summary>
	/// Set on the replacement car just after a bonus swap; the bonus camera branch in Update runs
	/// only while it is non-null.
	/// </summary>
	GameObject BonusCar;
	public AudioSource ExtraSound;
	public AudioClip Collision_Clip, NearBy_Clip, Turbo_Clip, BonusCar_Clip, Get_Timer_Clip, Haroon_Clip;
	/// <summary>
	/// Static, so these values carry over when one car object is destroyed and its replacement is
	/// spawned.
	/// </summary>
	public static bool GameOver, BeforeGameOver, IsTurbo;
	public static int NearBy;
	/// <summary>
	/// Set by Blink and not cleared afterwards, so each car instance starts its crash sequence at
	/// most once.
	/// </summary>
	private bool isCoroutineStarted;
	
	private Transform target;
	private float smoothTime = 0.3F;
	private Vector3 velocity = Vector3.zero;
	
	void Start ()
	{
		// A car that appears through a bonus swap or reset keeps the game-over flags of the car it
		// replaced; only when neither flag is set are they cleared.
		if(!CameraFollow.IsBonusCar && !GameManager.IsResetCar)
		{
			GameOver = false;
			BeforeGameOver = false;
		}
		IsTurbo = false;
		Turbo_Fornt.SetActive(false);
		// First turbo spawns after 10 s; the repeat interval is drawn once here, and the integer
		// Random.Range gives 50 to 99 seconds.
		InvokeRepeating("TurboGenerate", 10, Random.Range(50, 100));
		ExtraSound = GameObject.Find ("ExtraSound").audio;
		isCoroutineStarted = false;
	
		BonusCar_Clip = Resources.Load("Sounds/bonus_car", typeof(AudioClip)) as AudioClip;
		Turbo_Clip = Resources.Load("Sounds/nitro_start", typeof(AudioClip)) as AudioClip;
		NearBy_Clip = Resources.Load("Sounds/swish", typeof(AudioClip)) as AudioClip;
		Collision_Clip = Resources.Load("Sounds/CarColliderWithCar", typeof(AudioClip)) as AudioClip; 
		Get_Timer_Clip = Resources.Load("Sounds/Get_Timer", typeof(AudioClip)) as AudioClip; 
		Haroon_Clip = Resources.Load("Sounds/Haroon", typeof(AudioClip)) as AudioClip; 
		
		// The engine sound starts 0.55 s after spawn.
		audio.PlayDelayed (0.55f);
		
		// The clip named engine_loop plays quieter than other engine clips.
		if(audio.clip.name == "engine_loop")
			audio.volume = 0.6f;
		else
			audio.volume = 0.75f;
	}
	
	void Update ()
	{
		if(IsTurbo)
	 		Turbo_Fornt.SetActive(true);
	 	else
	 		Turbo_Fornt.SetActive(false);
		
		// Pitch rises linearly with speed: at 50 units/s the two named models reach 50/25+1 = 3,
		// other cars 50/70+1 ≈ 1.71.
		if(gameObject.name == "Player_0(Clone)" || gameObject.name == "Player_12(Clone)")
			audio.pitch = gameObject.rigidbody.velocity.magnitude / 25 + 1;
		else
			audio.pitch = gameObject.rigidbody.velocity.magnitude / 70 + 1;
		
			// The camera is placed only while the crash sequence is not running and IsHowTo is
			// set; CameraAngle values other than 1 to 4 leave it where it is. The bonus and normal
			// branches differ only in the rotation for angles 2 and 3.
			if(!BeforeGameOver && GameManager.IsHowTo)
			{
				if(CameraFollow.IsBonusCar && BonusCar != null)
				{
					if(GameManager.CameraAngle == 1)
					{
						if(gameObject.name == "Player_12(Clone)"){
							Camera.main.gameObject.transform.position = new Vector3(transform.position.x, 4.75f, transform.position.z + 1.3f);
							Camera.main.gameObject.transform.rotation = Quaternion.Euler(25, 0, 0);
						}
						else if(gameObject.name == "Player_0(Clone)"){
							Camera.main.gameObject.transform.position = new Vector3(transform.position.x, 5.3f, transform.position.z + 1.3f);
							Camera.main.gameObject.transform.rotation = Quaternion.Euler(25, 0, 0);
						}
						else{
						Camera.main.gameObject.transform.position = new Vector3(transform.position.x, 5.2f, transform.position.z + 1);
						Camera.main.gameObject.transform.rotation = Quaternion.Euler(25, 0, 0);
						}
					}
				    else if(GameManager.CameraAngle == 2)
					{
							// Dividing x by 2.5 makes the camera follow 40% of sideways motion: a
							// car at x = 5 puts the camera at x = 2.
							Camera.main.gameObject.transform.position = new Vector3(transform.position.x / 2.5f, 8, transform.position.z - 4);
							Camera.main.gameObject.transform.rotation = Quaternion.Euler(36, 0, 0);
					}
					else if(GameManager.CameraAngle == 3)
					{
						Camera.main.gameObject.transform.position = new Vector3(transform.position.x / 2.5f, 10, transform.position.z - 5);
						Camera.main.gameObject.transform.rotation = Quaternion.Euler(38, 0, 0);
					}
					else if(GameManager.CameraAngle == 4)
					{
						if(MainMenu2.SelectedStage == "MainRoad_UnderPass")
						{
							// Angle 4 fixes the camera over the road centre (x = 0), with height
							// and tilt chosen by stage.
							Camera.main.gameObject.transform.position = new Vector3(0, 19, transform.position.z + 1);
							Camera.main.gameObject.transform.rotation = Quaternion.Euler(75, 0, 0);
						}
						else{
							Camera.main.gameObject.transform.position = new Vector3(0, 25, transform.position.z + 1);
							Camera.main.gameObject.transform.rotation = Quaternion.Euler(70, 0, 0);
						}
					}
					
				}
				else
				{
					if(GameManager.CameraAngle == 1)
					{
						if(gameObject.name == "Player_12(Clone)"){
							Camera.main.gameObject.transform.position = new Vector3(transform.position.x, 4.75f, transform.position.z + 1.3f);
							Camera.main.gameObject.transform.rotation = Quaternion.Euler(25, 0, 0);
						}
						else if(gameObject.name == "Player_0(Clone)"){
							Camera.main.gameObject.transform.position = new Vector3(transform.position.x, 5.3f, transform.position.z + 1.3f);
							Camera.main.gameObject.transform.rotation = Quaternion.Euler(25, 0, 0);
						}
						else{
						Camera.main.gameObject.transform.position = new Vector3(transform.position.x, 5.2f, transform.position.z + 1);
						Camera.main.gameObject.transform.rotation = Quaternion.Euler(25, 0, 0);
						}
					}
				    else if(GameManager.CameraAngle == 2)
					{
						Camera.main.gameObject.transform.position = new Vector3(transform.position.x / 2.5f, 8, transform.position.z - 4);
						Camera.main.gameObject.transform.rotation = Quaternion.Euler(35, 0, 0);
					}
					else if(GameManager.CameraAngle == 3)
					{
						Camera.main.gameObject.transform.position = new Vector3(transform.position.x / 2.5f, 10, transform.position.z - 5);
						Camera.main.gameObject.transform.rotation = Quaternion.Euler(37, 0, 0);
					}
					else if(GameManager.CameraAngle == 4)
					{
						if(MainMenu2.SelectedStage == "MainRoad_UnderPass")
						{
							Camera.main.gameObject.transform.position = new Vector3(0, 19, transform.position.z + 1);
							Camera.main.gameObject.transform.rotation = Quaternion.Euler(75, 0, 0);
						}
						else{
							Camera.main.gameObject.transform.position = new Vector3(0, 25, transform.position.z + 1);
							Camera.main.gameObject.transform.rotation = Quaternion.Euler(70, 0, 0);
						}
					}
				}
			}	
	}

	/// <summary>
	/// Scored on leaving the NearBy trigger, 100 per pass; the effect spawns at the world origin
	/// and is removed after 1 s.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		#region info_Pickup

		// Trigger for finished COLLECT NearBy
		if(col.transform.tag == "NearBy")
		{
			GameObject Hit = Instantiate(Resources.Load("FX/NearBy", typeof(GameObject)) as GameObject , Vector3.zero, Quaternion.identity) as GameObject;
			Destroy(Hit, 1f);
			ExtraSound.audio.PlayOneShot(NearBy_Clip);
			NearBy += 100;
		}
		#endregion info_Pickup
	}
		
	void OnTriggerEnter (Collider col)
	{
		#region info_Pickup
		
		#region Active Car Reset
			// Ends a bonus swap by spawning the selected car in place of this one. The two named
			// models get fixed rotations; other models copy this car's rotation and get the unlit
			// shader.
			if(col.transform.tag == "CarReset" && CameraFollow.IsBonusCar)
			{
				ExtraSound.audio.PlayOneShot(BonusCar_Clip);
					if(MainMenu2.SelectedCar == "Player_0")
						BonusCar = Instantiate (Resources.Load("Players/" + MainMenu2.SelectedCar, typeof(GameObject)) as GameObject , gameObject.transform.position, Quaternion.Euler(0, 180, 0)) as GameObject;
					else if(MainMenu2.SelectedCar == "Player_12")
						BonusCar = Instantiate (Resources.Load("Players/" + MainMenu2.SelectedCar, typeof(GameObject)) as GameObject , gameObject.transform.position, Quaternion.Euler(270, 180, 0)) as GameObject;
					else
					{
						BonusCar = Instantiate (Resources.Load("Players/" + MainMenu2.SelectedCar, typeof(GameObject)) as GameObject , gameObject.transform.position, gameObject.transform.localRotation) as GameObject;
						BonusCar.transform.FindChild("PlayerCar").renderer.material.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");						
					}
				// Copying velocity keeps the swap from stopping the car.
				BonusCar.rigidbody.velocity = gameObject.rigidbody.velocity;
				CameraFollow.IsBonusCar = false;
				// Makes the new car's Start keep the game-over flags instead of clearing them.
				GameManager.IsResetCar = true;
				// Disabling the trigger stops it from firing again for the new car.
				col.gameObject.SetActive(false);
				Destroy(gameObject);
			}
		#endregion
		
		#region Collect Bonus Car
		// A bonus pickup swaps the two named models for each other; any other car becomes a random
		// numbered model.
		if(col.transform.tag == "CarBonus"  && !CameraFollow.IsBonusCar){
			if(gameObject.name == "Player_0(Clone)")
				BonusCar = Instantiate (Resources.Load("Players/Player_12", typeof(GameObject)) as GameObject , gameObject.transform.position, Quaternion.Euler(270, 180, 0)) as GameObject;
			else if(gameObject.name == "Player_12(Clone)")
				BonusCar = Instantiate (Resources.Load("Players/Player_0", typeof(GameObject)) as GameObject , gameObject.transform.position, Quaternion.Euler(0, 180, 0)) as GameObject;
			else{
				// The integer range gives 1 to 9; on a match with the selected car it moves up
				// one, so with Player_4 selected a draw of 4 loads Player_5 (a range of 2 to 10
				// after the bump).
				int rand = Random.Range(1, 10);
					if(MainMenu2.SelectedCar == "Player_" + rand)
							rand++;
				BonusCar = Instantiate (Resources.Load("Players/Player_" + rand, typeof(GameObject)) as GameObject , gameObject.transform.position, gameObject.transform.localRotation) as GameObject;
				BonusCar.transform.FindChild("PlayerCar").renderer.material.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");			
			}
			ExtraSound.audio.PlayOneShot(BonusCar_Clip);
			BonusCar.rigidbody.velocity = gameObject.rigidbody.velocity;
			// The new car reads its own BonusCar for the bonus camera placement.
			BonusCar.GetComponent<PlayerCar>().BonusCar = BonusCar;
			CameraFollow.IsBonusCar = true;
			col.gameObject.SetActive(false);
			// The new car already has this velocity and the bonus flag set, so its Start keeps the
			// game-over flags.
			Destroy(gameObject);
		}
		#endregion
		
		#region Collect Timer
		if(col.transform.tag == "BonusTimer"){
			ExtraSound.audio.PlayOneShot(Get_Timer_Clip);
			col.gameObject.SetActive(false);
			// Each timer pickup adds 15 to the shared countdown and hides the pickup.
			GameManager.TimerCount += 15;
		}
		#endregion
		
		#region Collect Turbo
		if(col.transform.tag == "Turbo")
		{
			IsTurbo = true;
 			ExtraSound.audio.PlayOneShot(Turbo_Clip);
			Destroy(col.transform.gameObject);
			// Each turbo pickup starts its own 10 s timer, and whichever timer finishes first
			// clears IsTurbo.
			StartCoroutine(TurboTimer());
		}
		#endregion
		#endregion info_Pickup
	
		#region info_Hazard
		if(col.transform.tag == "Blocker")
		{
			GameObject Hit = Instantiate(Resources.Load("FX/FxExplosion", typeof(GameObject)) as GameObject , col.transform.position, Quaternion.identity) as GameObject;
			Destroy(Hit, 1f);
			ExtraSound.audio.PlayOneShot(Collision_Clip);
			
			// The blocker is destroyed on contact; the crash sequence starts only if it is not
			// already running.
			Destroy(col.gameObject);
			if(!isCoroutineStarted)
			{
				StartCoroutine(Blink());	
			}
		}	
		#endregion info_Hazard

	}
	
	void OnCollisionEnter (Collision col)
	{
		#region info_Hazard
		if(col.transform.tag == "Traffic")
		{
			
			GameObject Hit = Instantiate(Resources.Load("FX/FxExplosion", typeof(GameObject)) as GameObject , col.transform.position, Quaternion.identity) as GameObject;
			Destroy(Hit, 1f);
			// Sound and effect play on any traffic contact; only the check below decides whether
			// it counts as a crash.
			ExtraSound.audio.PlayOneShot(Collision_Clip, 0.5f);
				
			if(!isCoroutineStarted)
			{
				// Only traffic at or ahead of the car counts: with the car at z = 100, traffic at
				// z = 102 is despawned and ends the run, while traffic at z = 98 gives only sound
				// and effect.
				if(transform.position.z <= col.transform.position.z)
				{
					// Traffic is returned to its pool rather than destroyed.
					PoolManager.Pools["Traffic"].Despawn(col.gameObject.transform);
					StartCoroutine(Blink());
				}	
			}
		}
		#endregion info_Hazard
	}

	void TurboGenerate() {
		// Spawns a turbo pickup 100 units ahead along z in the car's lane.
		Instantiate (Resources.Load("Bonus/turbo", typeof(GameObject)) as GameObject , new Vector3(transform.position.x, transform.position.y, transform.position.z + 100), Quaternion.identity);
	}
	
	IEnumerator Blink ()
	{
		isCoroutineStarted = true;
		
		BeforeGameOver = true;
		audio.Stop();
		// The two named models play their Die animation in place. Other cars hide their body,
		// leave a skid effect and are moved to x = 0, y = 10.
		if(gameObject.name == "Player_0(Clone)" || gameObject.name == "Player_12(Clone)")
		{
			animation.CrossFade("Die");
			rigidbody.velocity = Vector3.zero;
			
		}
		else
		{
		transform.FindChild("PlayerCar").gameObject.SetActive(false);
		GameObject Hit = Instantiate(Resources.Load("FX/Destroy_Skid", typeof(GameObject)) as GameObject , 
		                               new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.5f, transform.position.z + 0.5f), 
			                                       Quaternion.identity) as GameObject;
		Destroy(Hit, 2f);
		rigidbody.velocity = Vector3.zero;
		gameObject.transform.position = new Vector3(0, 10, gameObject.transform.position.z);
		}
		// BeforeGameOver holds for 1.5 s, which also stops camera placement, before GameOver is
		// raised.
		yield return new WaitForSeconds (1.5f);
		BeforeGameOver = false;
		GameOver = true;
	}

	/// <summary>
	/// Clears the shared turbo flag 10 s after a pickup.
	/// </summary>
	IEnumerator TurboTimer()
	{
		yield return new WaitForSeconds (10f);
		IsTurbo = false;
	}
	
	IEnumerator ResetCar()
	{
		yield return new WaitForSeconds (10f);
		ExtraSound.audio.PlayOneShot(BonusCar_Clip);
		gameObject.rigidbody.velocity = BonusCar.rigidbody.velocity;
		gameObject.transform.position = BonusCar.transform.position;
		CameraFollow.IsBonusCar = false;
		BonusCar.SetActive(true);
		Destroy(BonusCar);
	}

}
