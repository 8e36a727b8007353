/*
 * Difference of the first operand minus the second.
 */
using UnityEngine;


public class Minus : twoArg
{
	public override float getVal ()
	{
		return get1 () - get2();
	}
}
