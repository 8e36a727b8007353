using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as after a scene load: registries cleared, an empty scene, empty preferences and a fixed random seed.
public abstract class SceneTest {
    protected SceneTest() {
        if (global.instance != null) {
            foreach (System.Action clear in global.instance.clears.Values) {
                clear();
            }
        }
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
    }

    protected static T Add<T>(string name = "object", GameObject parent = null) where T : Component {
        GameObject g = Arena.Make(name, parent);
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    // Sends each message to the object's OnMsg, as a scene's actions would.
    protected static void Say(Component target, params string[] messages) {
        foreach (string msg in messages) {
            target.SendMessage("OnMsg", msg);
        }
    }

    // The active objects of that name, each hidden once found.
    protected static List<T> FindAll<T>(string name) {
        List<T> found = new List<T>();
        for (GameObject g; (g = GameObject.Find(name)) != null; g.SetActive(false)) {
            found.Add(g.GetComponent<T>());
        }
        return found;
    }

    protected static void Steps(int frames) {
        for (int i = 0; i < frames; i++) {
            Engine.Step();
        }
    }
}

// Keeps the messages its object receives.
public class Recorder : ActionBase {
    public List<string> got = new List<string>();

    public override void OnMsg(string msg) {
        got.Add(msg);
    }

    void Ping(object arg) {
        got.Add("Ping:" + (arg is Object o ? o.name : arg));
    }

    void Toggle(bool value) {
        got.Add("Toggle:" + value);
    }
}
