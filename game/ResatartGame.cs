/*
 * Resets the shared Car.Health_Count to 100, unloads unused assets and loads scene 3. Scene 3 is
 * loaded even if these steps throw.
 */
using System;
using UnityEngine;

[Serializable]
public class ResatartGame : MonoBehaviour
{
	public virtual void Start()
	{
		try
		{
			Car.Health_Count = 100;
			Resources.UnloadUnusedAssets();
			Application.LoadLevel(3);
		}
		catch (Exception)
		{
			Application.LoadLevel(3);
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(1);
		}
	}

	public virtual void Main()
	{
	}
}
