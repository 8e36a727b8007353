using UnityEngine;

public class CameraController : MonoBehaviour {
    
    GameObject player;
    Vector3 diff;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("player");
        diff = transform.position - player.transform.position;
        GameObject source = GameObject.Find("playerPosition");
        if (source != null) {
            player.transform.position = source.transform.position;
            player.transform.rotation = source.transform.rotation;
            source.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (player.GetComponent<Player>().alive) {
            transform.position = player.transform.position + diff;
        }
    }
}
