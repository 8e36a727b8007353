/*
 * Message-driven action components: each overrides OnMsg, acts when canDoAction accepts the
 * message, and often reports FinishMsg to its own GameObject's OnMsg so other actions can chain on
 * it. Timed parts run on an "Update" message rather than Unity's Update. CustomTimeSquence
 * broadcasts OnTimeSequnece steps that DoActionInOrder, SetActiveInOrder and GIF react to, and
 * DoActionInOrder relays "Update" to its child actions. Many actions honour swap by keeping the
 * value they overwrote, so the next trigger restores it. Small string value and condition classes
 * supply strings from fields or PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class sendUnityMessageAction : ActionBase {

    public GameObject target;
    public string methodName = string.Empty;
    public string argument = string.Empty;
    public GameObject argumentObject;

    public bool brocast;
    public bool requireReceiver;

    /// <summary>
    /// An empty target defaults to this GameObject, and an empty methodName to this GameObject's
    /// name.
    /// </summary>
    public void Awake()
    {
        if (target == null) {
            target = gameObject;
        }
        if (methodName.Equals(string.Empty)) {
            methodName = gameObject.name;
        }
    }

    /// <summary>
    /// Broadcast reaches the target and all its children, while Send reaches only the target.
    /// argumentObject takes precedence over argument, and an empty argument sends no parameter.
    /// Afterwards FinishMsg goes to this GameObject's own OnMsg handlers.
    /// </summary>
    public override void OnMsg(string msg) {
        if (canDoAction(msg)) {
            if (brocast) {
                if (argumentObject != null) {
                    target.BroadcastMessage(methodName, argumentObject, requireReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);
                } else {
                    if (argument.Equals(string.Empty)) {
                        target.BroadcastMessage(methodName, requireReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);
                    } else {
                        target.BroadcastMessage(methodName, argument, requireReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);
                    }
                }

            } else {
                if (argumentObject != null) {
                    target.SendMessage(methodName, argumentObject, requireReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);
                } else {
                    if (argument.Equals(string.Empty)) {
                        target.SendMessage(methodName, requireReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);
                    } else {
                        target.SendMessage(methodName, argument, requireReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);
                    }//end if
                }

            }//end if

            gameObject.SendMessage("OnMsg", FinishMsg, SendMessageOptions.DontRequireReceiver);
        }
    }

}
public class SetActiveActionBase : ActionBase {
    public bool child;
    public bool self=true;
    public bool active=true;
    public string StopAction = "stop";
    bool saveActived;

    /// <summary>
    /// The base returns null; SetActiveAction overrides it with its target or this GameObject.
    /// </summary>
    protected virtual GameObject getTarget()
    {
        return null;
    }
    public override void OnMsg(string msg) {
        GameObject target = getTarget();

        if (canDoAction(msg)) {
            // The state before the change is kept so the stop message can restore it.
            saveActived = target.activeSelf;
            bool save = target.activeSelf;
            if (self) {
                target.SetActive(active);
            }

            if (child) {
                for (int i = 0; i < target.transform.childCount; i++) {
                    target.transform.GetChild(i).gameObject.SetActive(active);
                }
            }

            // With swap, the next trigger applies the target's earlier activeSelf, so repeated
            // triggers toggle.
            if (swap) {
                active = save;
            }

            gameObject.SendMessage("OnMsg", FinishMsg, SendMessageOptions.DontRequireReceiver);
        }
        // This is checked on every message, whether or not canDoAction accepted it.
        if (msg.Equals(StopAction)) {
            target.SetActive(saveActived);
        }
    }
}

public class SetActiveAction : SetActiveActionBase {
    public GameObject target;

    protected override GameObject getTarget()
    {
        if (target != null) {
            return target;
        }
        return gameObject;
    }
}
public class setColorAction : ActionBase {
    public Renderer r;
    public Color c;
    public void Awake()
    {
        if (r == null) {
            r = GetComponentInParent<Renderer>();
        }
    }
    public override void OnMsg(string msg) {
        if (canDoAction(msg)) {
            if (r != null) {
                // Without swap, c is written back unchanged; with swap, c takes the old color, so
                // the next trigger restores it.
                Color t = swap ? r.material.color : c;
                r.material.color = c;
                c = t;
            }//end if
        }
    }
}
public class setMaterailBoolAction : ActionBase {
    public Material materail;
    public string valueName;
    public bool Value;


    public override void OnMsg(string msg) {
        base.OnMsg(msg);

        if (canDoAction(msg)) {
            // The flag is stored as an int with 1 meaning true; the prior value is read first so
            // swap can keep it in Value.
            bool t= materail.GetInt(valueName) == 1;
            materail.SetInt(valueName, Value ? 1 : 0);
            if (swap) {
                Value = t;
            }
        }
    }
}

public class setMaterailFloatAction : ActionBase {
    public MatterailRef materailRef;
    public Material materail;
    public string valueName;

    public Var value;
    public float defaultValue;

    public List<string> valueNames;
    public List<float> values;


    public override void OnMsg(string msg) {
        base.OnMsg(msg);

        if (canDoAction(msg)) {
            // The material is resolved once and kept: first the field, then materailRef.reference,
            // then this object's Renderer material.
            if (materail == null && materailRef != null) {
                materail = materailRef.reference;
            }
            if (materail == null) {
                materail = GetComponent<Renderer>().material;
            }
            if (!valueName.Equals(string.Empty)){
                float t = materail.GetFloat(valueName);
                // A null Var falls back to defaultValue; with swap, the overwritten float becomes
                // the new defaultValue.
                materail.SetFloat(valueName, value!=null?value.getVal():defaultValue);
                if (swap) {
                    defaultValue = t;
                }
            }

            // Entries without a name or a matching values slot are skipped. With swap, values[i]
            // takes the overwritten number: starting from old 0 and value 1, successive triggers
            // set 1, 0, 1.
            for (int i = 0; i < valueNames.Count; i++) {
                if (!valueNames[i].Equals(string.Empty) && values.Count > i) {
                    float t = swap ? materail.GetFloat(valueNames[i]) : values[i];
                    materail.SetFloat(valueNames[i], values[i]);
                    values[i] = t;
                }
            }
            
        }
    }
}

public class SetMaterialAction:ActionBase {
    public GameObjectRef g;
    public Renderer r;
    public bool inheritTexture = true;

    public MatterailRef materailRef;
    public Material materail;

    public override void OnMsg(string msg) {
        base.OnMsg(msg);

        if (canDoAction(msg)) {
            if (materail == null && materailRef != null) {
                materail = materailRef.reference;
            }
            // The renderer is looked up once: first the field, then g.reference's Renderer, then
            // this object's.
            if (r == null) {

                if (g != null) {
                    r = g.reference.GetComponent<Renderer>();
                }else {
                    r = GetComponent<Renderer>();
                }
            }
            // t is what materail holds afterwards: the replaced material with swap, otherwise the
            // same material.
            Material t = swap ? r.material : materail;
            // The current main texture is copied onto the incoming material, so the object keeps
            // its texture.
            if (inheritTexture) {
                materail.mainTexture = r.material.mainTexture;
            }
            r.material = materail;
            materail = t;
        }
    }
    
}

public class SetRenderMaterailParameterAction : ActionBase {
    public Renderer r;
    public Texture texture;

    public override void OnMsg(string msg) {
        base.OnMsg(msg);

        if (canDoAction(msg)) {
            if (r == null) {
                r = GetComponent<Renderer>();
            }
            r.material.mainTexture = texture;
        }
    }
}
public class setTextAction : ActionBase {
    public TextMesh textMesh;
    public string value;

    public void Awake()
    {
        if (textMesh == null) {
            textMesh = GetComponentInParent<TextMesh>();
        }
    }
    public override void OnMsg(string msg) {
        if (canDoAction(msg)) {
            if (textMesh != null) {
                textMesh.text = value;
            }//end if
        }
    }
}
public class SetTextColorAction : ActionBase {
    public TextMesh target;
    public Color color=Color.black;


    public override void OnMsg(string msg) {
        if (canDoAction(msg)) {
            // color is captured first, so with swap the text gets the configured color and color
            // keeps the old one for the next trigger.
            Color t = color;
            if (swap) {
                color = target.color;
            }
            target.color = t;
        }
    }
}

/// <summary>
/// A trigger sets countDown from GetTime. Each "Update" message lowers it by deltaTime times
/// getTimeScale and calls DoUpdate, and at zero OnTimeOut runs and FinishMsg is sent.
/// </summary>
public abstract class TimeRelateAction : ActionBase {
    protected float countDown;

    //true = 计时器激活
    protected bool enableTimer;

    public string StopAction = "stop";

    protected abstract float GetTime();

    public virtual float getTimeScale() {
        return 1;
    }

    public override void OnMsg(string msg) {
        if (canDoAction(msg)) {
            enableTimer = true;
            countDown = GetTime();
            // A zero duration completes inside the trigger itself.
            if (countDown==0) {
                DoUpdate();
                enableTimer = false;
                OnTimeOut();
                gameObject.SendMessage("OnMsg", FinishMsg, SendMessageOptions.DontRequireReceiver);
            }
        } else if (msg.Equals(StopAction)) {
            enableTimer = false;
        } else if (msg.Equals("Update")) {
            if (!enableTimer) {
                return;
            }
            countDown -= Time.deltaTime * getTimeScale();
            // Clamping makes the equality check below hit exactly: with 0.05 left and a 0.1 step,
            // the count becomes 0 and the action finishes that frame.
            if (countDown < 0) {
                countDown = 0;
            }
            DoUpdate();
            //最后一次完成归0并发送行动结束信号
            if (countDown == 0) {
                countDown = 0;
                enableTimer = false;
                OnTimeOut();
                gameObject.SendMessage("OnMsg", FinishMsg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    protected virtual void DoUpdate() {

    }
    protected virtual void OnTimeOut() {
    }
}
public class SetTimerAction : TimeRelateAction {
    public float time;
    protected override float GetTime() {
        return time;
    }
}
public class SinMove2 : ActionBase {
    public Transform obj;
    public Transform begin;
    public Transform end;
    public float phase;
    public float Cycle=1;

    float time;

    public void Awake()
    {
        if (obj == null) {
            obj = GetComponentInParent<Transform>();
        }
    }
    public override void OnMsg(string msg) {
        if (msg.Equals("begin")) {
            time = 0;
        } else if (msg.Equals("Update")) {
            time += Time.deltaTime;
            // begin and end are blended by (1 ± cos)/2. With phase 0, obj sits at begin at time 0
            // and at end when time equals Cycle, so a round trip takes 2·Cycle seconds; phase
            // shifts the cosine in radians.
            obj.position = begin.position * (Mathf.Cos(time * Mathf.PI / Cycle + phase) + 1) / 2 + end.position * (1 - Mathf.Cos(time * Mathf.PI / Cycle + phase)) / 2;
        }
    }
}
public class playerPrefString : stringVar{
    public string name;
    public override string getVal()
    {
        // PlayerPrefs.GetString returns an empty string when the key is unset.
        return PlayerPrefs.GetString(name);
    }

    public override void setVal(string f)
    {
        PlayerPrefs.SetString(name, f);
    }
}
public class stringEqual : Condiction {
    public stringValue v1;
    public stringValue v2;
    public string defaultV;
    protected string get1() {
        // A missing value falls back to defaultV, so two missing values compare equal.
        return v1 == null ? defaultV : v1.getVal();
    }
    protected string get2() {
        return v2==null?defaultV: v2.getVal();
    }

    public override bool IsTrue() {
        string va1 = get1();
        string va2 = get2();
        return va1.Equals(va2);

    }
}
public class stringValue : MonoBehaviour {
    public  virtual string getVal()
    {
        return string.Empty;
    }
}
public class stringVar: stringValue {
    public virtual void setVal(string f)
    {
    }
}

public class stringVarable : stringVar {
    public string val= string.Empty;

    public override string getVal()
    {
        return val;
    }

    public override void setVal(string f)
    {
        val = f;
    }
}

public class switchMaterailBoolAction : ActionBase {
    public Material materail;
    public string valueName;
    bool Value;

    public override void OnMsg(string msg) {
        base.OnMsg(msg);
        
        if (canDoAction(msg)) {
            // Reads the current int flag and writes its opposite, toggling on every accepted
            // trigger.
            Value = materail.GetInt(valueName) == 1;
            materail.SetInt(valueName, !Value?1:0);
        }
    }
}

public class SwitchUnityMessage : ActionBase {

    public GameObject target;
    public string methodName = string.Empty;

    public bool value = true;

    public bool requireReceiver;

    public void Awake()
    {
        if (target == null) {
            target = gameObject;
        }
        if (methodName.Equals(string.Empty)) {
            methodName = gameObject.name;
        }
    }

    public override void OnMsg(string msg) {
        if (canDoAction(msg)) {
            // Passes value as the single argument; with swap it flips after each send.
            target.SendMessage(methodName, value, requireReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver);

            if (swap) {
                value = !value;
            }

        }
    }

}

public class CustomTimeSquence : ActionBase {
    public List<float> Times;
    public int loopTime=1;
    public string StopAction = "stop";

    public float TimeScale=1;

    int index;
    float time;
    float lastTime;

    bool active;
    public void Awake()
    {
        // Scales every gap once on wake, so TimeScale 2 turns gaps [1, 2] into [2, 4].
        for (int i = 0; i < Times.Count; i++) {
            Times[i] *= TimeScale;
        }
    }
    public override void OnMsg(string msg) {
        if (canDoAction(msg)) {
            index = 0;
            time = 0;
            lastTime = 0;
            active = true;
        } else if (msg.Equals(StopAction)) {
            active = false;
        } else if (msg.Equals("Update") ) {
            if (!active) {
                return;
            }
            time += Time.deltaTime;
            // The loop catches up several steps in one frame if time jumps. With Times [1, 2] and
            // loopTime 2, steps 0 to 3 fire at 1, 3, 4 and 6 s, and FinishMsg follows the fourth.
            while (index < Times.Count * loopTime && lastTime + Times[index % Times.Count] < time) {
                lastTime += Times[index % Times.Count];
                index++;
                if (index <= Times.Count * loopTime) {
                    BroadcastMessage("OnTimeSequnece", index - 1, SendMessageOptions.DontRequireReceiver);
                    if (index == Times.Count * loopTime) {
                        gameObject.SendMessage("OnMsg", FinishMsg, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }BroadcastMessage("OnTimeSequneceUpdate", SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class DoActionInOrder : MonoBehaviour {
    ActionBase[] actions;
    public int interval=1;

    public void Awake()
    {
        actions = GetComponentsInChildren<ActionBase>();
    }

    public void OnTimeSequnece(int order) {
        if (actions.Length == 0) {
            return;
        }
        // Only every interval-th step triggers, cycling through the child actions: with interval 2
        // and three actions, steps 0, 2, 4 and 6 start actions 0, 1, 2 and 0, each with its own
        // BeginAction.
        if (order % interval == 0) {
            actions[(order / interval) % actions.Length].OnMsg(actions[(order / interval) % actions.Length].BeginAction);
        }

    }
    public void OnTimeSequneceUpdate() {
        // Relays the per-frame "Update" to every child action so timed actions advance.
        foreach (ActionBase action in actions) {
            action.OnMsg("Update");
        }
    }
}public class GIF : CustomTimeSquence {
    public Sprite[] sprites;
    /// <summary>
    /// Receives the step index from its own sequence broadcast and wraps it over sprites.
    /// </summary>
    void OnTimeSequnece(int i) {
        GetComponent<UnityEngine.UI.Image>().sprite = sprites[i % sprites.Length];
    }
}

public class SetActiveInOrder : MonoBehaviour {
    List<GameObject> gameObjects = new List<GameObject>();
    public void Awake()
    {
        for (int i = 0; i < transform.childCount; i++) {
            gameObjects.Add(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Hides child order and shows the next one, wrapping: with three children, step 2 hides the
    /// third and shows the first.
    /// </summary>
    public  void OnTimeSequnece(int order) {
        gameObjects[order % gameObjects.Count].SetActive(false);
        gameObjects[(order+1) % gameObjects.Count].SetActive(true);
    }
}
public class TranslateMessageAction : ActionBase {
    public GameObject target;
    public string msg = string.Empty;

    public void Awake()
    {
        if (target == null) {
            target = gameObject;
        }
    }
    /// <summary>
    /// The parameter shadows the field, so this.msg is the configured message relayed to target's
    /// OnMsg.
    /// </summary>
    public override void OnMsg(string msg) {
        if (canDoAction(msg)) {
            target.SendMessage("OnMsg",this.msg, SendMessageOptions.DontRequireReceiver);
        }

    }

}
