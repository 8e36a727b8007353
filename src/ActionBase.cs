/*
 * Base for message-driven behaviours: subclasses override OnMsg and use canDoAction, which passes
 * when the message is BeginAction or in BeginMsgs and ActionCondiction is absent or true.
 */
using System;
using System.Linq;
using UnityEngine;


public class ActionBase : MonoBehaviour
{
	public bool AutoPlay;
	public Condiction ActionCondiction;


	public string BeginAction="begin";
	public string[] BeginMsgs = new string[] {};

	public string FinishMsg=string.Empty;
	public bool swap=false;

	protected bool canDoAction()
	{
		return this.ActionCondiction == null || this.ActionCondiction.IsTrue();
	}

	protected bool isBeginMsg(string s)
	{
		return BeginAction.Equals (s) || BeginMsgs.Contains (s);
	}

	protected bool canDoAction(string s)
	{
		return isBeginMsg (s) && canDoAction ();
	}



	virtual public void OnMsg(string msg)
	{

	}

	virtual public void Start () {
		if (AutoPlay)
			OnMsg ("begin");
	}


	/// <summary>
	/// With AutoPlay set, OnMsg gets "Update" every frame, so a BeginAction of "Update" fires every
	/// frame.
	/// </summary>
	public void Update () {
		if (AutoPlay) {
			this.OnMsg ("Update");
		}
	}

}
