using System;
using System.Collections.Generic;
using UnityEngine;

public class NavigatePoint : MonoBehaviour {
    public static List<NavigatePoint> NavigatePoints = new List<NavigatePoint>();
    // Start is called before the first frame update
    void Start()
    {
        if (!global.instance.clears.ContainsKey("Navigate")) {
            global.instance.clears["Navigate"] = () => NavigatePoints.Clear();
        }
        NavigatePoints.Add(this);

        if (!global.instance.displayNavigatePoint) {
            GetComponent<Renderer>().enabled = false;
        }



    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
