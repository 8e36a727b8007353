/*
 * Condiction is the base predicate and is true by default; Not, Or and Xor combine child
 * conditions, and Or skips its second child when the first is true.
 */
using UnityEngine;


public class Condiction : MonoBehaviour
{
	



	public virtual bool IsTrue () {
		return true;
	}


}

public class Not : Condiction
{
	public Condiction condiction;

	public override bool IsTrue () {
		return !condiction.IsTrue ();
	}
}
public class Or : Condiction
{
	public Condiction condiction1;
	public Condiction condiction2;
	public override bool IsTrue () {
		return condiction1.IsTrue() || condiction2.IsTrue();
	}
}
public class Xor : Condiction
{
	public Condiction condiction1;
	public Condiction condiction2;
	public override bool IsTrue () {
		// Evaluates both children and is true when exactly one of them is true.
		return condiction1.IsTrue () ^ condiction2.IsTrue ();
	}
}
