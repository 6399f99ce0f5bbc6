/*
 * Same traffic behaviour as AICarScript, minus wheel spin, body recolouring, the sensor and
 * scoring. It loads the effect prefabs, slides along negative z while unpaused, and reacts to
 * collisions by the other object's name or tag. Exceptions in Start and Update are discarded
 * without logging.
 */
using UnityEngine;
using System;

public class AICarScript2 : MonoBehaviour
{
	public Transform CarBody;
	public GameObject hitParticle;
	public GameObject hitParticleBus;
	public GameObject DestroyPartical;
	public bool brake;
	public float Sensorlength=20;
	public float FrontSensorStartPoint=20;
	public int BusCounter=3;
	public Color[] colors;
	
	
	
	
	public void Start ()
	{
		try{
			hitParticle=(GameObject) Resources.Load("Particals/Flash01", typeof(GameObject));
			hitParticleBus=(GameObject) Resources.Load("Particals/FlashRingFlame", typeof(GameObject));
			DestroyPartical=(GameObject) Resources.Load("Particals/Destruction01", typeof(GameObject));	
			
		}
		catch(Exception e){
			
		}
		
	}
	
	void Update ()
	
	{
		try {
			
			if(!GameOverScript.IsPause)
				transform.position=transform.position-new Vector3(0,0,0.1f);
			
			// Falling to y of -1 or below removes the car.
			if(transform.position.y<=-1){
				Destroy(gameObject);
			}
			
			
		}
		catch(Exception e){
		}
		
	}
	public void OnCollisionEnter(Collision collision){
		
		
		try {
			
			GameObject hit,hitBus;
			
			if(collision.gameObject.name=="Car"){
				
				
				// A body above 4000 mass survives a car impact and only shows the ring effect. A
				// lighter one is removed after two seconds.
				if(GetComponent<Rigidbody>().mass>4000){
					
					foreach(ContactPoint contact in collision.contacts){
						
						hitBus=(GameObject)Instantiate(hitParticleBus,contact.point,Quaternion.identity);
						Destroy(hitBus,2.0f);
					}
					
					
				}
				
				else
				{
					foreach(ContactPoint contact in collision.contacts){
						
						hit=(GameObject)Instantiate(hitParticle,contact.point,Quaternion.identity);
						Destroy(hit,2.0f);
					}
					
					Destroy(gameObject,2.0f);
				}
				
			}
			
			else if(collision.gameObject.tag=="Bus")
				
				Destroy(gameObject);
			
			else if(collision.gameObject.tag=="Car")
				
				Destroy(gameObject);
			
			else if(collision.gameObject.tag=="Van")
				
				Destroy(gameObject);
			
			else if(collision.gameObject.name=="Terrain")
				
				Destroy(gameObject);
			
			else if(collision.gameObject.tag=="Bullet")
			{
				// With the default of 3, the fourth bullet hit destroys the car and spawns the
				// explosion, but no score is added.
				if(BusCounter>0)
					BusCounter--;
				
				else{
					Destroy(gameObject);
					GameObject explosion=(GameObject)Instantiate(DestroyPartical,collision.transform.position,Quaternion.identity);
					Destroy(explosion,2.0f);
				
				}
			}
		}
		catch(Exception e){
			Debug.LogError(e);
		}
		
	}
}
