using UnityEngine;
using System.Collections.Generic;

public class obstacle : MonoBehaviour {


	void Start () {
        
            // Static registry; this class never removes entries, and the list outlives a scene
            // load.
            obstacles.Add(this.gameObject);

        GetComponent<Renderer>().enabled = global.instance.displayobstacle;
    }

	void Update () {
		
	}
    public static List<GameObject> obstacles = new List<GameObject>();

}
