/*
 * Sum of the two operand values.
 */
using UnityEngine;


public class Plus : twoArg
{
	public override float getVal ()
	{
		return get1 () + get2();
	}
}
