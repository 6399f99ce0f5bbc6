/*
 * Makes this object's collider ignore physics contacts with each listed collider, once at start,
 * and only if the object has a collider.
 */
using System;
using UnityEngine;

[Serializable]
public class IgnoreCollisions : MonoBehaviour
{
	public Collider[] ignoreCollisionWith;

	public virtual void Start()
	{
		if (ignoreCollisionWith.Length > 0 && GetComponent<Collider>() != null)
		{
			for (int i = 0; i < ignoreCollisionWith.Length; i++)
			{
				Physics.IgnoreCollision(GetComponent<Collider>(), ignoreCollisionWith[i]);
			}
		}
	}

	public virtual void Main()
	{
	}
}
