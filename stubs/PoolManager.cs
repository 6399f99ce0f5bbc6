// Stand-in for the PoolManager plug-in (not the plug-in itself), written from the game's calls:
// a SpawnPool component registers itself under its object's name, and Despawn deactivates an
// instance and keeps it in the pool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		public readonly List<Transform> despawned = new List<Transform>();

		void Awake() { PoolManager.Pools[name] = this; }

		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
			despawned.Add(instance);
			Debug.Log("Despawn " + instance.name + " to " + name);
		}
	}
}
