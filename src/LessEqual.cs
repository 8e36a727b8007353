/*
 * True when the first operand is at most the second; NaN makes it false.
 */
using UnityEngine;


public class LessEqual : twoArgCondiction
{
	public override bool IsTrue () {
		return get1 () <= get2();
	}

}
