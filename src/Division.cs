/*
 * Quotient of two values; float division by zero gives infinity or NaN.
 */
using UnityEngine;


public class Division : twoArg
{
	public override float getVal ()
	{
		return get1 () / get2 ();
	}
}
