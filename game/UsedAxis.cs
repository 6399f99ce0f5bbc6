/*
 * Holds three serializable flags, one for each axis x, y and z.
 */
using System;

[Serializable]
public class UsedAxis
{
	public bool x;

	public bool y;

	public bool z;
}
