/*
 * Builds in code a small arena for the game scripts: an inactive NPC template, the global
 * settings, a 3 by 3 ground, spawn points, waypoints, an obstacle, the player with its ranking
 * board and game-over UI, and a camera. Every object is created through Make. Prefab hangs a
 * template under its own inactive holder so the frame loop skips it. Build calls the other helpers
 * in turn and returns an Arena whose fields point at the pieces the host watches.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The objects an arena scene holds, with what the scene sets on them.
public class Arena {
    public global Global;
    public Player Player;
    public GameObject Board;
    /// <summary>
    /// The same object as Player.gameOverUI; Program ends its match loop once this becomes active.
    /// </summary>
    public GameObject GameOver;

    public static GameObject Make(string name, GameObject parent = null, int layer = 0) {
        GameObject g = new GameObject(name);
        g.layer = layer;
        // Without a parent the object stays at the root of the scene.
        if (parent != null) {
            g.transform.parent = parent.transform;
        }
        return g;
    }

    // A prefab: an object under an inactive holder, so only its copies run.
    public static GameObject Prefab(string name, int layer = 0) {
        // Each call makes its own holder, so every prefab has a separate inactive parent.
        GameObject holder = Make("prefabs");
        holder.SetActive(false);
        return Make(name, holder, layer);
    }

    public static GameObject Place(GameObject g, float x, float y, float z) {
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    public static global MakeGlobal(GameObject npc) {
        global settings = Make("global").AddComponent<global>();
        settings.level = 1;
        settings.npc = npc;
        settings.bumperForce = 300;
        settings.attackForce = 400;
        settings.turnSpeed = 4;
        settings.force = 12;
        settings.spawnNum = 5;
        settings.displayNavigatePoint = settings.displaySpawnPoint = settings.displayobstacle = false;
        return settings;
    }

    // Child 0 holds avatar (with body) and avatar2 (with body2), child 1 the sparks, child 2 the leader's crown.
    public static T MakeCharacter<T>(GameObject g) where T : Character {
        T c = g.AddComponent<T>();
        g.AddComponent<Rigidbody>().drag = 1;
        g.AddComponent<BoxCollider>();
        // Made in this order, model, sparks and leader crown become children 0, 1 and 2; the crown
        // is kept in no field, so it can only be reached by its index.
        GameObject model = Make("model", g);
        c.avatar = Make("avatar", model);
        c.body = Make("body", c.avatar);
        c.body.AddComponent<Renderer>();
        c.avatar2 = Make("avatar2", model);
        c.body2 = Make("body2", c.avatar2);
        c.body2.AddComponent<Renderer>();
        c.ps = Make("sparks", g).AddComponent<ParticleSystem>();
        Make("leader crown", g);
        c.textures = new List<Texture>();
        // Five skins, named skin0 to skin4.
        for (int i = 0; i < 5; i++) {
            c.textures.Add(new Texture { name = "skin" + i });
        }
        return c;
    }

    // The player with its ranking board (twelve other children, then rows) and its hidden game-over UI.
    public static Player MakePlayer(int rows) {
        Player player = MakeCharacter<Player>(Make("player"));
        player.billbordUI = Make("billboard");
        // With rows = 6 this makes 18 children: indices 0 to 11 are decor, and 12 to 17 are rows
        // with a Text each, which Program reads starting at index 12.
        for (int i = 0; i < 12 + rows; i++) {
            GameObject child = Make(i < 12 ? "decor" : "row", player.billbordUI);
            if (i >= 12) {
                child.AddComponent<Text>();
            }
        }
        player.gameOverUI = Make("game over");
        foreach (string text in new[] { "nRank", "nKill", "record" }) {
            Make(text, player.gameOverUI).AddComponent<TextMeshProUGUI>();
        }
        Make("crown", player.gameOverUI);
        player.gameOverUI.SetActive(false);
        return player;
    }

    // Ground tiles 4 m square under a GenerateGround whose col prefab is a layer-10 box, its top at y = 0.
    public static GenerateGround MakeGround(int tiles) {
        GenerateGround ground = Make("ground").AddComponent<GenerateGround>();
        ground.col = Prefab("col", 10);
        ground.col.transform.localPosition = new Vector3(0, -0.5f, 0);
        ground.col.AddComponent<BoxCollider>();
        for (int x = 0; x < tiles; x++) {
            for (int z = 0; z < tiles; z++) {
                // Tiles are centred on the origin: with 3 tiles, x = 0, 1, 2 gives (x - 1) * 4 =
                // -4, 0 and 4, so the ground spans -6 to 6 on both x and z.
                GameObject tile = Place(Make("tile", ground.gameObject), (x - (tiles - 1) / 2f) * 4, 0, (z - (tiles - 1) / 2f) * 4);
                tile.transform.localScale = new Vector3(4, 1, 4);
            }
        }
        return ground;
    }

    public static T MakeMarker<T>(string name, float x, float z, int layer = 0) where T : Component {
        GameObject g = Place(Make(name, null, layer), x, 0.5f, z);
        g.AddComponent<Renderer>();
        return g.AddComponent<T>();
    }

    public static Arena Build() {
        GameObject npc = Prefab("npc");
        MakeCharacter<NPC>(npc);
        Arena arena = new Arena { Global = MakeGlobal(npc) };
        MakeGround(3);
        // Four spawn points at (±4, ±4) and four waypoints halfway in at (±2, ±2); the spawn added
        // below at (0, 4) makes five, matching spawnNum.
        float[] corners = { -4, 4 };
        foreach (float x in corners) {
            foreach (float z in corners) {
                MakeMarker<SpawnPoint>("spawn", x, z);
                MakeMarker<NavigatePoint>("waypoint", x / 2, z / 2);
            }
        }
        MakeMarker<SpawnPoint>("spawn", 0, 4);
        // The obstacle sits on layer 9, at (3, 0.5, 0), with its own collider.
        MakeMarker<obstacle>("obstacle", 3, 0, 9).gameObject.AddComponent<BoxCollider>();
        arena.Player = MakePlayer(6);
        arena.Player.transform.position = new Vector3(0, 0.5f, 0);
        arena.Board = arena.Player.billbordUI;
        arena.GameOver = arena.Player.gameOverUI;
        Place(Make("playerPosition"), 0, 0.5f, -4);
        MakeCamera().gameObject.AddComponent<CameraController>();
        return arena;
    }

    // Above the arena's near side, looking down at 45 degrees.
    public static Camera MakeCamera() {
        // Pitched 45 degrees about x, the camera looks along (0, -0.71, 0.71) from (0, 14, -14),
        // so the centre of its view meets the ground at the origin.
        GameObject camera = Place(Make("camera"), 0, 14, -14);
        camera.transform.rotation = Quaternion.Euler(45, 0, 0);
        return camera.AddComponent<Camera>();
    }
}
