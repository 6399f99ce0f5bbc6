/*
 * Spawns road content ahead of the player's car on timers: random traffic in three lanes, police
 * cars and turbo bonuses, plus parked cars through two public methods. Start loads the prefabs
 * from Resources folders, picks a random road texture and finds the object named "Car". That
 * object's transform goes into the static Player, which every spawner uses as its z reference.
 * Each spawner does nothing while Player is null, and an exception in Start or Update switches to
 * scene index 3.
 */
using UnityEngine;

[System.Serializable]
public class CreatePrefeb : MonoBehaviour
{
   
	/// <summary>
	/// Filled in Start from the TrafficNew folder. The three lane spawners pick from it with
	/// Random.Range(0, Length), so it needs at least one prefab or the lookup at index 0 throws.
	/// </summary>
	public  object[] prefab_All; 
	public  object[] prefab_Parking; 
	public  object[] prefab_Env; 
	public  GameObject Police;
	public  GameObject Turbo;
	[System.NonSerialized]
	static public Transform  Player;
	/// <summary>
	/// Set in Start to an integer from 1 to 4999, because the integer Random.Range excludes its
	/// upper bound.
	/// </summary>
	public int EnviremtPosition;
	private bool IsEnvirment;
	GameObject Env;
	public  Texture[] textures;
	public Material RoadMaterial;
   

    public void Start()
    {   try{       
			// The timers are registered before the prefabs load, but the earliest first call comes
			// after 3 seconds, when Start has long finished. The left lane fires first at 4s and
			// then every 5s, the middle lane every 3s, the right lane every 7s, police every 20s,
			// and turbo first at 10s and then every 30s.
			InvokeRepeating("Create_All", 4f,5f);  
			InvokeRepeating("Create_All_M", 3f,3f);  
			InvokeRepeating("Create_All_R", 7f,7f);  
			InvokeRepeating("Create_Police",20f, 20f);  
			InvokeRepeating("Create_Turbo", 10f, 30f);	
			// The integer range gives 0, 1 or 2, so textures must hold at least three entries.
			RoadMaterial.mainTexture=	textures[Random.Range(0,3)];
			prefab_All= Resources.LoadAll("TrafficNew",typeof(GameObject));
			prefab_Env= Resources.LoadAll("Envirments",typeof(GameObject));
			prefab_Parking= Resources.LoadAll("PrefebsPark",typeof(GameObject));
            //Loading prefab "Police Car"
            Police  = (GameObject)Resources.Load("PoliceCar", typeof(GameObject));
            EnviremtPosition =Random.Range(1,5000);
            Turbo=(GameObject)Resources.Load("Bonus/turbo",typeof(GameObject));
            // Found by name; if no object is named Car, reading .transform throws and the catch
            // changes scene.
            Player = GameObject.Find("Car").transform;
                }
		 catch(System.Exception ex)
        {
            Application.LoadLevel(3);
        }

	}
	public  void Create_Turbo(){
		Transform clone=null;
   		Vector3 Position = Vector3.zero;
       	 if (Player!=null)
        {           
        	if(clone==null)
			{
				// x is an integer from -5 to 4, and the bonus appears 500 units ahead of the
				// player at height 1.2.
				Position = new Vector3(Random.Range(-5,5), 1.2f, Player.position.z + 500f);
                clone = Instantiate(Turbo, Position, Quaternion.identity) as Transform;
			} 
			else
			{
				Vector3 pos = new Vector3(Random.Range(-5,5), 1.2f, clone.position.z + 1000f);
                clone = Instantiate(Turbo, Position, Quaternion.identity) as Transform;
			}
        }
	}	
	 public  void Create_Police ()
    {
        // Position will be ahead of the car, at y=1.2f
        if (Player!=null)
        {
            // x is an integer from -6 to 5, so the police car can appear anywhere across the road
            // 100 units ahead.
            Vector3 Position = new Vector3(Random.Range(-6, 6), 1.2f, Player.position.z + 100f);
            Instantiate(Police, Position, Quaternion.identity);
        }
    } 
	public  void Create_All()
	{
		Transform clone=null;
   		Vector3 Position = Vector3.zero;
        if (Player!=null)
        {           
        	if(clone==null)
			{
				// The left lane is at x = -4, 200 units ahead; for example, a player at z 1000
				// gives a car at (-4, 1.2, 1200).
				Position = new Vector3(-4, 1.2f, Player.position.z + 200f);
				clone = Instantiate((UnityEngine.Object)prefab_All[Random.Range(0,prefab_All.Length)], Position, Quaternion.identity) as Transform;
			} 
			else
			{
				Vector3 pos = new Vector3(-4, 1.2f, clone.position.z+100f);
				clone = Instantiate((UnityEngine.Object)prefab_All[Random.Range(0,prefab_All.Length)], Position, Quaternion.identity) as Transform;
			}   
        }
	}		
	public  void Create_All_M()
	{
		Transform clone=null;
   		Vector3 Position = Vector3.zero;
        if (Player!=null)
        {           
        	if(clone==null)
			{
				// The middle lane is at x = 0, the same distance ahead as the left lane.
				Position = new Vector3(0, 1.2f, Player.position.z + 200f);
				clone = Instantiate((UnityEngine.Object)prefab_All[Random.Range(0,prefab_All.Length)], Position, Quaternion.identity) as Transform;
			} 
			else
			{
				Vector3 pos = new Vector3(0, 1.2f, clone.position.z+100f);
				clone = Instantiate((UnityEngine.Object)prefab_All[Random.Range(0,prefab_All.Length)], Position, Quaternion.identity) as Transform;
			}   	
        }
	}			
	public  void Create_All_R()
	{
		Transform clone=null;
   		Vector3 Position = Vector3.zero;
        if (Player!=null)
        {           
        	if(clone==null)
			{
				// The right lane is at x = 4, mirroring the left lane.
				Position = new Vector3(4, 1.2f, Player.position.z + 200f);
				clone = Instantiate((UnityEngine.Object)prefab_All[Random.Range(0,prefab_All.Length)], Position, Quaternion.identity) as Transform;
			} 
			else
			{
				Vector3 pos = new Vector3(4, 1.2f, clone.position.z+100f);
				clone = Instantiate((UnityEngine.Object)prefab_All[Random.Range(0,prefab_All.Length)], Position, Quaternion.identity) as Transform;
			}   
 
        }
	}
	////////////////////////////////

	public void Create_Parked_Left ()
    {
        // Position will be ahead of the car, at y=3f
        if (Player!=null)
        {
            // Parked cars sit outside the traffic lanes at x = -9, higher at y 3 and closer, 80
            // units ahead.
            Vector3 Position = new Vector3(-9, 3f, Player.position.z + 80f);
			// instantiating a randomly selected parked car
			Instantiate((UnityEngine.Object)prefab_Parking[Random.Range(0,prefab_Parking.Length)], Position, Quaternion.identity);
        }
    }	
	public void Create_Parked_Right ()
    {
        // Position will be ahead of the car, at y=3f
        if (Player!=null)
        {
            // Mirror of the left side at x = 9.
            Vector3 Position = new Vector3(9, 3f, Player.position.z + 80f);
			// instantiating a randomly selected parked car
			Instantiate((UnityEngine.Object)prefab_Parking[Random.Range(0,prefab_Parking.Length)], Position, Quaternion.identity);
        }
    }	
	public void Update()
	{
        try {            
            if (Player!=null)
            { 
            }
        }
		 catch(System.Exception ex)
        {
            Application.LoadLevel(3);
        }

	}

}
