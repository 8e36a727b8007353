/*
 * Condition true when both children are true; a false first child skips the second.
 */
using UnityEngine;


public class And : Condiction
{
	public Condiction condiction1;
	public Condiction condiction2;
	public override bool IsTrue () {
		return condiction1.IsTrue () && condiction2.IsTrue ();
	}

}
