using UnityEngine;

public class changeSkin : MonoBehaviour {
    int current=0;
    int numSkin=5;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        PlayerPrefs.SetInt("playerSkin", current);
    }

    public void left() {
        current=(current + 1) % numSkin;
        SendMessage("OnMsg", current.ToString());
        PlayerPrefs.SetInt("playerSkin", current);
    }
    public void right() {
        current--;
        if (current < 0) {
            current += numSkin;
        }
        SendMessage("OnMsg", current.ToString());
        PlayerPrefs.SetInt("playerSkin", current);
    }
}
