using UnityEngine;

public class GenerateGround : MonoBehaviour {

    public GameObject col;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0;i< transform.childCount; i++) {
            GameObject g = Instantiate(col, transform.GetChild(i));
            Vector3 f = transform.GetChild(i).position;
            g.transform.position = new Vector3(f.x, g.transform.position.y, f.z);
            g.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
