/*
 * Handles hits by a fired object. Striking an object tagged Traffic or Police spawns a destruction
 * effect at that object, destroys both objects and plays a crash sound, louder for police. A
 * Police hit also adds 100 to the static Car.Score_Count. The object removes itself once no camera
 * renders it.
 */
using UnityEngine;

[System.Serializable]
public class FireScript : MonoBehaviour 
{
	public  GameObject DestroyPartical; 
	public  GameObject EffectPartical; 
	public  GameObject Effect_Gun;
	public SoundSystem Soundsystem;
	private int BusCounter;
	
	public void Start()
	{
		try{
			DestroyPartical = (GameObject)Resources.Load("Particals/Destruction01", typeof(GameObject)); 
			EffectPartical = (GameObject)Resources.Load("Weapons/SimpleFlame", typeof(GameObject)); 
			// Any failure here, such as no object named Car, is swallowed and leaves the later
			// fields unset.
			Soundsystem = (SoundSystem)GameObject.Find("Car").GetComponent(typeof(SoundSystem));	
			BusCounter = 3;

			}
		catch (System.Exception ex)
		{
		}
	}	

	public void Update () 
	{
	}
	public void OnCollisionEnter(Collision collision)
	{	try{		
			if (collision.gameObject.tag ==	"Traffic")  {
            GameObject clone;
            clone = (GameObject)Instantiate(DestroyPartical, collision.transform.position, Quaternion.identity);																
		    Destroy(collision.gameObject);	
		    Destroy(clone,1.0f);
		    Destroy(gameObject);	
		    // Destroy takes effect at the end of the frame, so this call still runs after
		    // Destroy(gameObject). A null Soundsystem throws into the empty catch only after the
		    // destructions are queued.
		    Soundsystem.CarDestroySound(0.2f);	
			}  
								
			if (collision.gameObject.tag ==	"Police") 
			{
		    	GameObject clone;
            	clone = (GameObject)Instantiate(DestroyPartical, collision.transform.position, Quaternion.identity);																
		    	Destroy(collision.gameObject);	
		    	Destroy(clone,2.0f);
		    	Destroy(gameObject);
				Car.Score_Count+=100;
		    	Soundsystem.CarDestroySound(0.5f);				
			}  
		}
		
		catch (System.Exception ex)
		{

		}	
	}

    public void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
