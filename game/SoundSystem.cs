/*
 * Plays the car game's sound effects: each event method passes its clip and the caller's volume to
 * MakeSound, which plays it once at this object's position. Awake creates a looping skid source
 * that runs silently, so Skid only raises or zeroes its volume. Each method catches and drops any
 * exception.
 */
using UnityEngine;

[System.Serializable]
public class SoundSystem : MonoBehaviour{
	public AudioClip StartEngine;
	public float StartEngine_V = 1.0f;
	
	public AudioClip RuningCar;
	public float RuningCar_V = 1.0f;
	
	public AudioClip BrakeCar;
	public float BrakeCar_V = 1.0f;
	
	public AudioClip CollideWithGaurd;
	public float CollideWithGaurd_V = 1.0f;
	
	public AudioClip CollideWithCar;
	public float CollideWithCar_V = 1.0f;
	
	public AudioClip CarCrash;
	public float CarCrash_V = 1.0f;
	
	public AudioClip DestroyCar;
	public float DestroyCar_V = 1.0f;
	
	public AudioClip DestroyPlayerCar;
	public float DestroyPlayerCar_V = 1.0f;
	
	public AudioClip BulletFire_1;
	public float BulletFire_1_V = 1.0f;
	
	public AudioClip BulletFire_2;
	public float BulletFire_2_V = 1.0f;
	
	public AudioClip BombFire_1;
	public float BombFire_1_V = 1.0f;

	public AudioClip CarHaroon;
	public float CarHaroon_V = 1.0f;
	
	public AudioClip SkidCar;
	public AudioClip Bonus;
	
	public AudioClip wind;
	public float wind_V = 1.0f;
	
	public AudioClip Rain;
	public float Rain_V = 1.0f;
	
	public AudioClip Snow;
	public float Snow_V = 1.0f;

#region music
	public AudioClip Music_1;
	public float Music_1_V = 0.6f; 
	
	public AudioClip Music_2;
	public float Music_2_V = 0.6f; 
	
	public AudioClip Music_3;
	public float Music_3_V = 0.6f; 
	
	public AudioClip Music_4;
	public float Music_4_V = 0.6f; 
#endregion

	Car car;
	AudioSource CarAudio;
	AudioSource MusicAudio;
	AudioSource RainAudio;
	AudioSource SkidAudio;
	AudioSource BrakeAudio;
	public virtual void Awake(){
		try{
		// Audio sources are added to this game object at run time, and only the skid source gets
		// set up here.
		CarAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		MusicAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		RainAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		SkidAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		
		gameObject.AddComponent(typeof(AudioSource));
		
		SkidAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		// Starting the loop at volume zero lets later Skid calls make it heard without restarting
		// the clip.
		SkidAudio.loop = true;
		SkidAudio.clip = SkidCar;
		SkidAudio.volume = 0;
		SkidAudio.Play();
		}catch(System.Exception){}
	}
	
	public virtual void CarStartSound(float Volume){MakeSound(StartEngine,Volume);}
	public virtual void CarBrakeSound(float Volume){MakeSound(BrakeCar,Volume);}
	public virtual void CarCollideWithGaurdSound(float Volume){MakeSound(CollideWithGaurd,Volume);}
	public virtual void CarCollideWithCarSound(float Volume){MakeSound(CollideWithCar,Volume);}
	public virtual void CarCrashSound(float Volume){MakeSound(CarCrash,Volume);}
	public virtual void CarDestroySound(float Volume){MakeSound(DestroyCar,Volume);}
	public virtual void CarPlayerDestroySound(float Volume){MakeSound(DestroyPlayerCar,Volume);}
	public virtual void Fire_1Sound(float Volume){MakeSound(BulletFire_1,Volume);}
	public virtual void Fire_2Sound(float Volume){MakeSound(BulletFire_2,Volume);}
	public virtual void BombSound(float Volume){MakeSound(BombFire_1,Volume);}
	public virtual void HaroonSound(float Volume){MakeSound(CarHaroon,Volume);}
	/// <summary>
	/// Bonus always plays at volume 1 instead of a volume from the caller.
	/// </summary>
	public virtual void CarBonus(){MakeSound(Bonus,1);}
	
	public virtual void MakeSound(AudioClip originalClip, float Volume){
	try{
		// PlayClipAtPoint plays through a temporary source that is removed when the clip ends, so
		// overlapping effects don't cut each other off.
		AudioSource.PlayClipAtPoint(originalClip, transform.position, Volume);
	}catch(System.Exception){}
	}
	
	public virtual void Skid(bool play, float volumeFactor){
	try{
		// Unity's bool test on the source is false when it is null or destroyed, for example if
		// Awake threw before creating it.
		if (!SkidAudio) return;
		// Adds a floor of 0.3, then clamps to the 0 to 1 range: a factor of 0.5 gives 0.8, and 0.9
		// gives 1.0.
		if(play)SkidAudio.volume = Mathf.Clamp01(volumeFactor + 0.3f);
		else SkidAudio.volume = 0;
	}catch(System.Exception){}
	}
}
