/*
 * Moves an oncoming traffic car. Start loads the effect prefabs from Resources and paints the body
 * a random palette colour. Update spins the wheels and slides the car along negative z.
 * OnCollisionEnter checks the other object's name or tag to decide whether to show impact effects,
 * destroy this car, or count bullet hits toward a scored kill. Sensors is a separate forward
 * raycast that sets the brake flag.
 */
using UnityEngine;
using System;

public class AICarScript : MonoBehaviour
{
	public Transform rearWheel1,rearWheel2,frontWheel1,frontWheel2;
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
			colors=new Color[]{Color.cyan,new Color(0.8627451f,0.078431375f,0.23529412f),
				new Color(0.46666667f,0.53333336f,0.6f),
				new Color(1.0f,0.64705884f,0),
				new Color(1,0.84313726f,0),Color.black,new Color(0,0,0.5019608f),new Color(0.9607843f,0.9607843f,0.9607843f),
				new Color(0.29411766f,0,0.50980395f),Color.gray,
				new Color(0.6901961f,0.1882353f,0.3764706f),
				new Color(1,0.64705884f,0),new Color(0.64705884f,0.16470589f,0.16470589f),
				(new Color(0.7372549f,0.56078434f,0.56078434f)),new Color(0.8235294f,0.7058824f,0.54901963f),
				new Color(0.72156864f,0.5254902f,0.043137256f),new Color(0.7411765f,0.7176471f,0.41960785f),
				(new Color(0.1254902f,0.69803923f,0.6666667f)),
				new Color(0.18039216f,0.54509807f,0.34117648f),
				new Color(0.37254903f,0.61960787f,0.627451f)
			};
			
			// Only the second material slot is recoloured, so a body with one material keeps its
			// look. The integer Random.Range excludes its upper bound, so every palette index can
			// be chosen.
			if(CarBody!=null && CarBody.GetComponent<Renderer>().materials.Length>1)
				CarBody.GetComponent<Renderer>().materials[1].SetColor("_Color",colors[UnityEngine.Random.Range(0,colors.Length)]);
			
		}
		catch(Exception e){
			Debug.LogError(e);
		}
		
	}
	
	void Update ()
	
	
	{
		
		try {
			
			// Each wheel turns one degree per frame about its local x axis, so spin speed depends
			// on frame rate, as does the 0.1-unit step below.
			frontWheel1.Rotate(-1,0,0);
			rearWheel1.Rotate(-1,0,0);
			frontWheel2.Rotate(-1,0,0);
			rearWheel2.Rotate(-1,0,0);
			
			if(!GameOverScript.IsPause)
				transform.position=transform.position-new Vector3(0,0,0.1f);
			
			// A car that drops to y of -1 or lower removes itself.
			if(transform.position.y<=-1){
				Destroy(gameObject);
			}
			
			
		}
		catch(Exception e){
			// Any exception here, such as an unassigned wheel transform, loads scene index 1.
			Application.LoadLevel(1);
		}
		
	}
	
	public void Sensors()
		
	{
		Vector3 sensorstartpos=new Vector3();
		RaycastHit hitInfo=new RaycastHit();
		
		sensorstartpos=transform.position;
		// The ray starts FrontSensorStartPoint units behind the car and runs Sensorlength units
		// forward. With both at 20, it spans from 20 units behind up to the car's own position.
		sensorstartpos-=transform.forward*FrontSensorStartPoint;
		if(Physics.Raycast(sensorstartpos,transform.forward,out hitInfo,Sensorlength)){
			
			Debug.DrawLine(sensorstartpos,hitInfo.point,Color.green);
			
			if(hitInfo.transform.name=="Car"){
				
				brake=true;
				
				Destroy(gameObject,5.0f);
			}
			
		}
	}
	
	public void OnCollisionEnter(Collision collision){
		
		
		try {
			
			GameObject hit,hitBus;
			
			if(collision.gameObject.name=="Car"){
				
				
				
				// A body heavier than 4000 only spawns the ring effect at each contact and
				// survives. A lighter one flashes and is destroyed two seconds later.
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
				// BusCounter absorbs hits first: from 3 it drops to 2, 1 and 0. The fourth bullet
				// destroys the car, spawns the explosion at the bullet's position and adds 250 to
				// the score.
				if(BusCounter>0)
					BusCounter--;
				
				else{
					Destroy(gameObject);
					GameObject explosion=(GameObject)Instantiate(DestroyPartical,collision.transform.position,Quaternion.identity);
					Destroy(explosion,2.0f);
					Car.Score_Count+=250;
				}
			}
		}
		catch(Exception e){
			Debug.LogError(e);
		}
		
	}
}
