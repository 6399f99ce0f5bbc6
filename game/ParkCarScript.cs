/*
 * Sets up a parked car and removes it when needed. It loads three particle prefabs from Resources
 * and paints the car's third material with a random color from a fixed 20-entry table. The car is
 * destroyed when it falls below y = -2 or collides with certain objects. A hit from an object
 * named Car plays the destruction effect and removes this car 0.3 seconds later; the other listed
 * hits remove it at once.
 */
using System;
using UnityEngine;

[Serializable]
public class ParkCarScript : MonoBehaviour
{
	public Transform CarBody;

	public GameObject hitParticle;

	public GameObject hitParticleBus;

	public GameObject DestroyPartical;

	public Color[] colors;

	public virtual void Start()
	{
		// Any exception during setup is caught and ignored, so the car stays as it was.
		try
		{
			hitParticle = (GameObject)Resources.Load("Particals/Flash01", typeof(GameObject));
			hitParticleBus = (GameObject)Resources.Load("Particals/FlashRingFlame", typeof(GameObject));
			DestroyPartical = (GameObject)Resources.Load("Particals/Destruction01", typeof(GameObject));
			colors = new Color[20];
			colors[0] = Color.cyan;
			colors[1] = new Color(0.8627451f, 0.078431375f, 0.23529412f);
			colors[2] = new Color(0.46666667f, 0.53333336f, 0.6f);
			colors[3] = new Color(1f, 0.64705884f, 0f);
			colors[4] = new Color(1f, 0.84313726f, 0f);
			colors[5] = Color.black;
			colors[6] = new Color(0f, 0f, 0.5019608f);
			colors[7] = new Color(0.9607843f, 0.9607843f, 0.9607843f);
			colors[8] = new Color(0.29411766f, 0f, 0.50980395f);
			colors[9] = Color.gray;
			colors[10] = new Color(0.6901961f, 0.1882353f, 0.3764706f);
			colors[11] = new Color(1f, 0.64705884f, 0f);
			colors[12] = new Color(0.64705884f, 0.16470589f, 0.16470589f);
			colors[13] = new Color(0.7372549f, 0.56078434f, 0.56078434f);
			colors[14] = new Color(0.8235294f, 0.7058824f, 0.54901963f);
			colors[15] = new Color(0.72156864f, 0.5254902f, 0.043137256f);
			colors[16] = new Color(0.7411765f, 0.7176471f, 0.41960785f);
			colors[17] = new Color(0.1254902f, 0.69803923f, 0.6666667f);
			colors[18] = new Color(0.18039216f, 0.54509807f, 0.34117648f);
			colors[19] = new Color(0.37254903f, 0.61960787f, 0.627451f);
			// The color goes to material slot 2, so at least three materials are needed.
			// Random.Range with int bounds excludes the top value, which gives indices 0 to 19.
			if (GetComponent<Renderer>() != null && GetComponent<Renderer>().materials.Length > 2)
			{
				GetComponent<Renderer>().materials[2].SetColor("_Color", colors[UnityEngine.Random.Range(0, colors.Length)]);
			}
		}
		catch (Exception)
		{
		}
	}

	public virtual void Update()
	{
		// This is checked every frame, and a car below y = -2 is destroyed.
		if (transform.position.y < -2f)
		{
			Destroy(gameObject);
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		try
		{
			// The name is tested before the tags, so an object named Car gets the explosion even
			// if it also has one of the tags below.
			if (collision.gameObject.name == "Car")
			{
				GameObject explosion = (GameObject)Instantiate(DestroyPartical, gameObject.transform.position, Quaternion.identity);
				// The explosion clone is destroyed after 2 seconds, which outlives the car's
				// 0.3-second delay.
				Destroy(explosion, 2f);
				Destroy(gameObject, 0.3f);
			}
			else if (collision.gameObject.tag == "Bus")
			{
				Destroy(gameObject);
			}
			else if (collision.gameObject.tag == "Car")
			{
				Destroy(gameObject);
			}
			else if (collision.gameObject.tag == "Van")
			{
				Destroy(gameObject);
			}
			else if (collision.gameObject.name == "Terrain")
			{
				Destroy(gameObject);
			}
		}
		catch (Exception e)
		{
			// Errors are logged rather than thrown, such as instantiating when DestroyPartical is
			// null.
			Debug.LogError(e);
		}
	}

	public virtual void Main()
	{
	}
}
