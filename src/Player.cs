/*
 * The human-controlled Character. Its heading comes from drag gestures measured against a floating
 * anchor. Each physics step it sorts the shared Characters list to fill the leaderboard rows and
 * declares a win when it is the only survivor. Death or a win shows the game-over panel with rank
 * and the scale-minus-one value. The replay, next and mainMenu buttons all run every registered
 * clear callback before loading a scene.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : Character {


    public GameObject billbordUI;
    public GameObject gameOverUI;
    public override int getSkinIndex() {
        // The skin index is stored under "playerSkin" and defaults to 0.
        if (PlayerPrefs.HasKey("playerSkin")) {
            return PlayerPrefs.GetInt("playerSkin");
        }
        return 0;
    }
    protected override void Start() {
        base.Start();
        // Random.Range(1, 4) yields 1, 2 or 3.
        SendMessage("OnMsg", Random.Range(1, 4).ToString(), SendMessageOptions.DontRequireReceiver);
    }

    protected void FixedUpdate() {
        if (!alive) return;
        base.FixedUpdate();

        // Orders by living first (weight 100), then larger scale (weight 10), then name. For
        // example, with both alive and scales 3 and 5, the comparison gives 20 plus the name term,
        // which puts the scale 5 character first.
        Characters.Sort((a, b) => {
            return (int)(((b.alive ? 1 : 0) - (a.alive ? 1 : 0)) * 100 + (b.scale - a.scale) * 10 + a.showName.CompareTo(b.showName));
        }
        );
        // Children from index 12 on are leaderboard rows, and row i shows Characters[i - 12]. The
        // top three are gold, the rest grey, and the player's own row is green.
        for (int i = 12; i < billbordUI.transform.childCount; i++) {

            Transform row = billbordUI.transform.GetChild(i);

            if (i - 12 < Characters.Count) {
                row.GetComponent<UnityEngine.UI.Text>().text = Characters[i - 12].showName;
                if (i - 12 < 3) { 
                    row.GetComponent<UnityEngine.UI.Text>().color = new Color(255/255.0f,0.75f,0/255.0f); }
                else
                {
                    row.GetComponent<UnityEngine.UI.Text>().color = new Color(0.5f,0.5f,0.5f);
                }
                if (Characters[i - 12] == this) {
                    row.GetComponent<UnityEngine.UI.Text>().color = new Color(0, 1, 0);
                }
            }
        }
        if (Characters.Count > 1) {
            // A win needs more than one registered character, with the player alive and the only
            // living one.
            if (Characters.Sum(a => a.alive ? 1 : 0) == 1&&alive) {
                onWin();
            }
        }
    
}
    public override void ondie()
    {
        gameOverUI.SetActive(true);
        SendMessage("OnMsg", "end", SendMessageOptions.DontRequireReceiver);
        base.ondie();
        // Rank is the living count plus one.
        GameObject.Find("nRank").GetComponent<TextMeshProUGUI>().SetText((Characters.Sum(a => a.alive ? 1 : 0)+1).ToString());
        GameObject.Find("nKill").GetComponent<TextMeshProUGUI>().SetText((scale-1).ToString());
        GameObject.Find("crown").SetActive(false);
    }
    public void onWin() {
        gameOverUI.SetActive(true);
        SendMessage("OnMsg", "win", SendMessageOptions.DontRequireReceiver);
        GameObject.Find("nRank").GetComponent<TextMeshProUGUI>().SetText((Characters.Sum(a => a.alive ? 1 : 0)).ToString());
        GameObject.Find("nKill").GetComponent<TextMeshProUGUI>().SetText((scale-1).ToString());
        GameObject.Find("record").GetComponent<TextMeshProUGUI>().SetText("win");
        // Deactivating the player stops its FixedUpdate, so onWin cannot fire twice.
        this.gameObject.SetActive(false);
    }
    void gameOver() {

    }
    public void replay() {
        foreach (var element in global.instance.clears.Values)
        {
            element();
        }
        SceneManager.LoadScene(Random.Range(1, 4));
    }
    public void next(){
        foreach (var element in global.instance.clears.Values)
        {
            element();
        }
        // (level + 1) % 2 alternates between scenes 0 and 1. For example, level 1 loads scene 0.
        SceneManager.LoadScene((global.instance.level+1)%2);
    }
    public void mainMenu() {
        foreach(var element in global.instance.clears.Values)
        {
            element();
        }
        SceneManager.LoadScene(0);
       }
    /// <summary>
    /// Virtual joystick anchor in screen pixels, set where the finger goes down.
    /// </summary>
    Vector2 ctlPos = new Vector2(0, 0);
    void OnDrag(DragGesture gesture)
    {
        // Moves of 1 pixel or less are ignored.
        if (gesture.DeltaMove.magnitude > 1)
        {
            Vector2 targetPos = gesture.Position - ctlPos;

            targetDirection = targetPos.normalized;
            float distance = 100;
            // The anchor follows the finger so it stays at most 100 pixels behind it. If the
            // finger is 150 pixels right of the anchor, the anchor moves 50 pixels right, so
            // reversing direction responds at once.
            if (targetPos.magnitude > distance)
            {
                ctlPos = gesture.Position - targetDirection * distance;
            }

        }
        
    }
    void OnFingerDown(FingerDownEvent e)
    {
        ctlPos = e.Position;

    }
    void OnFingerUp(FingerUpEvent e)
    {


    }

}
