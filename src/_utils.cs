using System;
using UnityEngine;


public abstract class Condiction : MonoBehaviour {
    public abstract bool IsTrue();
}

public class ActionBase : MonoBehaviour {
    public string BeginAction = "begin";
    public string FinishMsg = "finish";

    public bool swap;

    public virtual void OnMsg(string msg) {
    }

    protected bool canDoAction(string msg)
    {
        return (msg.Equals(BeginAction)||(swap && msg.Equals(FinishMsg)) );
    }
}
