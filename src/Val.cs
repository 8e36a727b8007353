/*
 * Val is a numeric source that returns 0 by default; twoArgCondiction compares two Vals and
 * substitutes defaultV for either missing one, and Equal tests exact float equality.
 */
using UnityEngine;


public class Val : MonoBehaviour
{

	public virtual float getVal()
	{
		return 0;
	}



}
public class twoArgCondiction : Condiction
{
	public Val v1;
	public Val v2;
	public float defaultV;

	protected float get1()
	{
		// Both operands share one defaultV, so with both Vals unset Equal is always true.
		return this.v1 == null ? this.defaultV : this.v1.getVal ();
	}

	protected float get2()
	{
		return  this.v2 == null ? this.defaultV : this.v2.getVal ();
	}

}
public class Equal : twoArgCondiction
{
	public override bool IsTrue ()
	{
		float f1 = get1();
		float f2 = get2 ();

		return f1 == f2;
	}

}
