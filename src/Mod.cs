/*
 * Integer remainder after truncating both operands: 7.9 and 3.2 give 7 % 3 = 1.
 */
using UnityEngine;


public class Mod : twoArg
{
	public override float getVal () {
		float f1 = get1 ();
		float f2 = get2 ();
		return (int)f1 % (int)f2;
	}
}
