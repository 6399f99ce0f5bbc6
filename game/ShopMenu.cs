/*
 * An empty component whose only method, Main, does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopMenu : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
