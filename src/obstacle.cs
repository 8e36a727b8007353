using UnityEngine;
using System.Collections.Generic;

public class obstacle : MonoBehaviour {


	void Start () {
        
            // Static registry, emptied by its clear callback before a scene load.
            if (!global.instance.clears.ContainsKey("obstacle")) {
                global.instance.clears["obstacle"] = () => obstacles.Clear();
            }
            obstacles.Add(this.gameObject);

        GetComponent<Renderer>().enabled = global.instance.displayobstacle;
    }

	void Update () {
		
	}
    public static List<GameObject> obstacles = new List<GameObject>();

}
