/*
 * Presses right twice on the skin menu and prints the saved skin. It then steers the player with a
 * fake finger that heads for a new random goal every 2 seconds. This runs until the game-over UI
 * shows or 15000 frames (300 s) pass.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the host's part: builds the menu and the arena, then plays a match frame by frame.
// dotnet run --project example [seed]
public static class Program {
    public static void Main(string[] args) {
        UnityEngine.Random.InitState(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);

        GameObject menu = new GameObject("menu");
        menu.AddComponent<changeSkin>();
        menu.AddComponent<ActionBase>();
        // This Step runs Awake and Start on both menu components before they receive any messages.
        Engine.Step();
        menu.SendMessage("right");
        menu.SendMessage("right");
        Console.WriteLine("skin " + PlayerPrefs.GetInt("playerSkin"));

        SceneManager.LoadScene(1);
        Arena arena = Arena.Build();
        Transform player = arena.Player.transform;
        Vector2 finger = new Vector2(960, 540);
        Vector3 goal = Vector3.zero;
        // This is sent before the arena's first Step, so the player's Awake and Start have not run
        // yet.
        arena.Player.SendMessage("OnFingerDown", new FingerDownEvent { Position = finger });
        for (int frame = 1; frame <= 15000 && !arena.GameOver.activeSelf; frame++) {
            Engine.Step();
            if (frame % 100 == 0) {
                goal = new Vector3(UnityEngine.Random.Range(-4f, 4f), 0, UnityEngine.Random.Range(-4f, 4f));
            }
            if (frame % 10 == 0) {
                // With the player at the origin and the goal at (3, 0, 4), the direction is (0.6,
                // 0.8), so the finger moves (18, 24) pixels.
                Vector2 move = new Vector2(goal.x - player.position.x, goal.z - player.position.z).normalized * 30;
                finger += move;
                arena.Player.SendMessage("OnDrag", new DragGesture { Position = finger, DeltaMove = move });
            }
            // Prints once a second, and again on the frame the game-over UI appears; frame 150
            // shows as "  3.0s".
            if (frame % 50 == 0 || arena.GameOver.activeSelf) {
                Console.WriteLine($"{frame * Time.deltaTime,5:F1}s  " + string.Join("  ", Enumerable.Range(12, arena.Board.transform.childCount - 12)
                    .Select(i => arena.Board.transform.GetChild(i).GetComponent<Text>().text)));
            }
        }
        foreach (string name in new[] { "nRank", "nKill", "record" }) {
            GameObject text = GameObject.Find(name);
            Console.WriteLine(name + ": " + (text != null ? text.GetComponent<TextMeshProUGUI>().text : "-"));
        }
    }
}
