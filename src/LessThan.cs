/*
 * True when the first operand is strictly below the second.
 */
using UnityEngine;


public class LessThan : twoArgCondiction
{
	public override bool IsTrue () {
		return this.get1() < this.get2();
	}

}
