/*
 * Product of the two operand values.
 */
using UnityEngine;


public class Mutiple : twoArg
{
	public override float getVal ()
	{
		return get1 () * get2 ();
	}
}
