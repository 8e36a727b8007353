/*
 * Base for binary Vals; either unset operand reads as the shared defaultV.
 */
using UnityEngine;


public class twoArg : Val
{
	public Val v1;
	public Val v2;
	public float defaultV;

	protected float get1()
	{
		return this.v1 == null ? this.defaultV : this.v1.getVal ();
	}

	protected float get2()
	{
		return this.v2 == null ? this.defaultV : this.v2.getVal ();
	}
}
