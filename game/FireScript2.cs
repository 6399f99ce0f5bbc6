/*
 * Handles hits like FireScript, but against other tags. A Car hit adds 50 to Car.Score_Count and a
 * Van hit adds 100, while a Bus hit adds nothing. Each hit destroys the struck object and this one
 * and leaves a destruction effect that lasts 2 seconds, or 3 for a bus. The crash sound is louder
 * for larger vehicles.
 */
using UnityEngine;

[System.Serializable]
public class FireScript2 : MonoBehaviour 
{
	public  GameObject DestroyPartical; 
	public  GameObject EffectPartical; 
	public  GameObject Effect_Gun;
	public SoundSystem Soundsystem;

	// Use this for initialization
	public void Start()
	{
		try{
			DestroyPartical = (GameObject)Resources.Load("Particals/Destruction01", typeof(GameObject)); 
			Soundsystem = (SoundSystem)GameObject.Find("Car").GetComponent(typeof(SoundSystem));	
			}
		catch (System.Exception ex)
		{
		}
	}

	// Update is called once per frame
	public void Update () 
	{
	}

	public void OnCollisionEnter(Collision collision)
	{	   
		try
		{
			// Destroy is deferred to the end of the frame, so the later tag checks still read the
			// same collision object.
			if (collision.gameObject.tag ==	"Car")  {
            GameObject clone;
            clone = (GameObject)Instantiate(DestroyPartical, collision.transform.position, Quaternion.identity);                                        
		    Destroy(collision.gameObject);	
		    Destroy(clone,2.0f);
		    Destroy(gameObject);	
		    Car.Score_Count+=50;
		    Soundsystem.CarDestroySound(0.25f);				
			}  
			
			if (collision.gameObject.tag ==	"Van")  {
            GameObject clone;
            clone = (GameObject)Instantiate(DestroyPartical, collision.transform.position, Quaternion.identity);																
		    Destroy(collision.gameObject);	
		    Destroy(clone,2.0f);
		    Destroy(gameObject);
			Car.Score_Count+=100;
		    Soundsystem.CarDestroySound(0.5f);	
			}  

			if (collision.gameObject.tag ==	"Bus")  {
            // One effect is spawned for each contact point, all at the bus's position; for
            // example, three contacts give three overlapping effects. The sound plays once, after
            // the loop.
            ContactPoint[] contactPoints = collision.contacts;
            for (int i = 0, l = contactPoints.Length; i < l; i++)
            {
            GameObject clone;
            clone = (GameObject)Instantiate(DestroyPartical, collision.transform.position, Quaternion.identity);																
		    Destroy(collision.gameObject);	
		    Destroy(clone,3.0f);
		    Destroy(gameObject);
            }
		    Soundsystem.CarDestroySound(1.0f);	
			}  
		}
		catch (System.Exception ex)
		{	
		}		
	}

    /// <summary>
    /// Removes the object when it leaves every camera's view, so objects that hit nothing don't
    /// pile up off-screen.
    /// </summary>
    public void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
