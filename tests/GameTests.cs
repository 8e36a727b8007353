using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Arena;

public class GameTests : SceneTest {
    // Settings, ground 12 m square with its top at y = 0, and a camera.
    static Camera Field() {
        MakeGlobal(null);
        MakeGround(3);
        return MakeCamera();
    }

    static T Fighter<T>(string name, float x, float z) where T : Character {
        // A y of 0.5 sets a scale-1 fighter on the ground top at y = 0; FallsAndKills later
        // expects half the grown scale as its height.
        return MakeCharacter<T>(Place(Make(name), x, 0.5f, z));
    }

    [Fact]
    public void ArenaStart() {
        GameObject npc = Prefab("npc");
        MakeCharacter<NPC>(npc);
        global settings = MakeGlobal(npc);
        settings.spawnNum = 2;
        MakeGround(3);
        MakeCamera();
        // Spawn points go at x = -4, 0 and 4 on z = 0.
        for (int i = 0; i < 3; i++) {
            MakeMarker<SpawnPoint>("spawn", i * 4 - 4, 0);
        }
        NavigatePoint waypoint = MakeMarker<NavigatePoint>("waypoint", 0, 3);
        obstacle wall = MakeMarker<obstacle>("wall", 0, -3, 9);

        Steps(2);
        List<NPC> spawned = FindAll<NPC>("npc(Clone)");
        // spawnNum caps the clones at two although three spawn points exist, and one point is
        // expected to stay listed.
        Assert.Equal(2, spawned.Count);
        Assert.All(spawned, n => Assert.True(System.Math.Abs(n.transform.position.x % 4) <= settings.spawnRange));
        Assert.Single(SpawnPoint.SpawnPoints);
        Assert.Equal(new[] { waypoint }, NavigatePoint.NavigatePoints);
        Assert.Equal(new[] { wall.gameObject }, obstacle.obstacles);
        // Markers are expected to hide their renderers.
        Assert.False(waypoint.GetComponent<Renderer>().enabled || wall.GetComponent<Renderer>().enabled);
        Assert.Equal(new[] { "spawn", "Navigate", "obstacle", "Character" }, settings.clears.Keys);
        // One more step is expected to remove every clone.
        Engine.Step();
        Assert.Empty(FindAll<NPC>("npc(Clone)"));
    }

    [Fact]
    public void Skin() {
        GameObject menu = new GameObject("menu");
        menu.AddComponent<changeSkin>();
        Recorder shown = menu.AddComponent<Recorder>();
        Engine.Step();
        // The four messages show 4, 0, 4 and 3 in turn, and the last shown value is saved as
        // playerSkin.
        menu.SendMessage("right");
        menu.SendMessage("left");
        menu.SendMessage("right");
        menu.SendMessage("right");
        Assert.Equal(new[] { "4", "0", "4", "3" }, shown.got);
        Assert.Equal(3, PlayerPrefs.GetInt("playerSkin"));

        MakeGlobal(null);
        Player player = MakePlayer(0);
        Recorder said = player.gameObject.AddComponent<Recorder>();
        NPC npc = Fighter<NPC>("npc", 3, 0);
        MakeCamera();
        Engine.Step();
        // MakePlayer picks up that saved 3, so body2 wears textures[3] and the avatar stays
        // hidden.
        Assert.Same(player.textures[3], player.body2.GetComponent<Renderer>().material.mainTexture);
        Assert.False(player.avatar.activeSelf);
        Assert.Contains(said.got[0], new[] { "1", "2", "3" });
        // For the NPC, a skin with index below 3 goes on body with avatar shown; any other goes on
        // body2 with avatar2 shown.
        Texture npcSkin = (npc.avatar.activeSelf ? npc.body : npc.body2).GetComponent<Renderer>().material.mainTexture;
        Assert.Equal(npc.avatar.activeSelf, npc.textures.IndexOf(npcSkin) < 3);
        Assert.NotEqual(npc.avatar.activeSelf, npc.avatar2.activeSelf);
    }

    [Fact]
    public void Steering() {
        Field();
        Player player = MakePlayer(0);
        Place(player.gameObject, 0, 0.5f, 0);
        // After one step, the playerPosition marker is hidden and the player stands at its x = -2.
        GameObject start = Place(Make("playerPosition"), -2, 0.5f, 0);
        Transform camera = Place(Make("camera"), 0, 10, -10).transform;
        camera.gameObject.AddComponent<CameraController>();
        Engine.Step();
        Assert.False(start.activeSelf);
        Assert.Equal(-2f, player.transform.position.x, 3);

        // A finger down followed by rightward drags turns the player toward +x: partly after 10
        // steps, fully after 50.
        player.SendMessage("OnFingerDown", new FingerDownEvent { Position = new Vector2(500, 500) });
        Drag(player, 700, 200);
        Drag(player, 550, 0.5f);
        Steps(10);
        Assert.InRange(player.transform.forward.x, 0.6f, 0.8f);
        Steps(40);
        Assert.Equal(1f, player.transform.forward.x, 3);
        // With the 0.02 s step that Scenery implies, the upper bound is 1.6 + 12 × 0.02 = 1.84.
        Assert.InRange(player.GetComponent<Rigidbody>().velocity.magnitude, 1.2f, 1.6f + 12 * Time.deltaTime);
        // The camera keeps its start offset: (0, 10, -10) minus the player's height of 0.5 gives
        // (0, 9.5, -10).
        Assert.Equal(new Vector3(0, 9.5f, -10).ToString(), (camera.position - player.transform.position).ToString());

        // A leftward drag turns the player to face -x, and the forced 20 m/s along z must fall to
        // 6 or less within 41 steps.
        Drag(player, 550, -50);
        player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        Steps(40);
        Assert.True(player.transform.forward.x < -0.99f);
        Steps(1);
        Assert.InRange(player.GetComponent<Rigidbody>().velocity.magnitude, 0, 6);
    }

    static void Drag(Player player, float x, float moved) {
        // Only x changes between drags; y stays at 500, the finger-down height.
        player.SendMessage("OnDrag", new DragGesture { Position = new Vector2(x, 500), DeltaMove = new Vector2(moved, 0) });
    }

    // b stands just ahead of a, both facing +z: a runs into b's back.
    static (Character a, Character b) Pair() {
        Field();
        // The centres are 0.9 apart in z, so the two fighters meet on the first step.
        return (Fighter<Character>("a", 0, 4.1f), Fighter<Character>("b", 0, 5));
    }

    [Fact]
    public void Bumping() {
        (Character a, Character b) = Pair();
        Recorder aGot = a.gameObject.AddComponent<Recorder>();
        Recorder bGot = b.gameObject.AddComponent<Recorder>();
        Engine.Step();
        // On the first step, a is told attack and b is told bump; b's particles play, and b is
        // pushed forward while a bounces back.
        Assert.Equal(new[] { "attack" }, aGot.got);
        Assert.Equal(new[] { "bump" }, bGot.got);
        Assert.True(b.ps.isPlaying && !a.ps.isPlaying);
        Assert.True(b.GetComponent<Rigidbody>().velocity.z > 5 && a.GetComponent<Rigidbody>().velocity.z < -2);
        Engine.Step();
        // One step later, b's first child is narrower in x and taller in y; ten steps after that
        // it is back to scale 1.
        Vector3 squashed = b.transform.GetChild(0).localScale;
        Assert.True(squashed.x < 1 && squashed.y > 1);
        Steps(10);
        Assert.Equal(Vector3.one.ToString(), b.transform.GetChild(0).localScale.ToString());
    }

    [Fact]
    public void FallsAndKills() {
        (Character a, Character b) = Pair();
        Recorder aGot = a.gameObject.AddComponent<Recorder>();
        // After 30 steps, b has been knocked off: its layer drops to 0 while a keeps layer 11.
        Steps(30);
        Assert.True(b.fall);
        Assert.Equal(0, b.gameObject.layer);
        Assert.Equal(11, a.gameObject.layer);
        Steps(40);
        Assert.False(b.alive || b.gameObject.activeSelf);
        // After the kill, a's scale and mass are both 2, and its local scale is the cube root of
        // 2, about 1.26.
        Assert.Equal(2f, a.scale);
        Assert.Equal(2f, a.GetComponent<Rigidbody>().mass);
        Assert.Equal(Mathf.Pow(2, 1 / 3f), a.transform.localScale.x, 4);
        Assert.Equal("kill", aGot.got[1]);
        // Sixty steps on, a is alive on layer 11 and rests with its centre at half its height,
        // 1.26 / 2 ≈ 0.63.
        Steps(60);
        Assert.True(a.alive && a.gameObject.layer == 11);
        Assert.Equal(Mathf.Pow(2, 1 / 3f) / 2, a.transform.position.y, 3);
    }

    [Fact]
    public void Ranking() {
        Field();
        Player player = MakePlayer(5);
        Place(player.gameObject, -4, 0.5f, -4);
        string[] names = { "Zed", "Cy", "Bob", "Amy" };
        Character[] others = new Character[4];
        for (int i = 0; i < 4; i++) {
            // The fighters stand at x = -2, 0, 2 and 4 on z = 2, in reverse alphabetical order of
            // name.
            others[i] = Fighter<Character>(names[i], i * 2 - 2, 2);
            others[i].showName = names[i];
        }
        // Only Zed gets scale 3, so it should top the board.
        others[0].scale = 3;
        Steps(2);
        Transform board = player.billbordUI.transform;
        string[] rows = new string[5];
        // Board children 12 to 16 hold the five rows; the four scale-1 entries come out as Amy,
        // Bob, Cy, me.
        for (int i = 0; i < 5; i++) {
            rows[i] = board.GetChild(12 + i).GetComponent<Text>().text;
        }
        Assert.Equal(new[] { "Zed", "Amy", "Bob", "Cy", "me" }, rows);
        // The third row is orange, the fourth grey, and the player's own row green.
        Assert.Equal(new Color(1, 0.75f, 0), board.GetChild(14).GetComponent<Text>().color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), board.GetChild(15).GetComponent<Text>().color);
        Assert.Equal(new Color(0, 1, 0), board.GetChild(16).GetComponent<Text>().color);
        // Zed's third child is shown and Amy's hidden; with all scales equal again, Amy's stays
        // hidden.
        Assert.True(others[0].transform.GetChild(2).gameObject.activeSelf);
        Assert.False(others[3].transform.GetChild(2).gameObject.activeSelf);

        others[0].scale = 1;
        Steps(2);
        Assert.False(others[3].transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void MatchEnd() {
        global settings = MakeGlobal(null);
        MakeGround(3);
        Player player = MakePlayer(0);
        Recorder said = player.gameObject.AddComponent<Recorder>();
        Fighter<Character>("one", 3, 3);
        Fighter<Character>("two", -3, 3);
        Engine.Step();
        // Dropping the player below the ground ends the match: rank 3 of three fighters, no kills,
        // empty record text.
        player.transform.position = new Vector3(0, -2, 0);
        Engine.Step();
        Assert.Equal("end", said.got[1]);
        Assert.Equal(new[] { "3", "0", "" }, Texts());
        Assert.False(player.gameOverUI.transform.GetChild(3).gameObject.activeSelf);

        // replay must load a scene with build index 1 to 3, and that load empties the waypoint
        // list.
        player.replay();
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 1, 3);
        Assert.Empty(NavigatePoint.NavigatePoints);
        // With the level that MakeGlobal set, next loads index 0; with level 0, it loads index 1.
        player.next();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        settings.level = 0;
        player.next();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        player.mainMenu();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Opponents() {
        Field();
        NPC hunter = Fighter<NPC>("hunter", 0, 0);
        hunter.scale = 2;
        Character prey = Fighter<Character>("prey", 3, 0);
        // hunter, at scale 2, sits between prey (scale 1) at x = 3 and big (scale 3) at x = -3,
        // and must pick prey.
        Fighter<Character>("big", -3, 0).scale = 3;
        Engine.Step();
        Assert.DoesNotContain("，", hunter.showName);
        Assert.NotEqual("me", hunter.showName);
        Assert.Equal(prey.transform.position.x, Target(hunter).x, 3);
        Assert.Equal(Color.green, Gizmos.drawn[0].color);

        // With prey at y = -0.6, below the ground top, the hunter drops it, so no line reaches
        // past x = 2.
        prey.transform.position = new Vector3(3, -0.6f, 0);
        Steps(2);
        hunter.SendMessage("OnDrawGizmos");
        Assert.DoesNotContain(Gizmos.drawn, line => line.to.x > 2);
    }

    [Fact]
    public void NPC_PicksAReachableWaypointAndBrakesWhenFast() {
        Field();
        NPC npc = Fighter<NPC>("npc", 0, 0);
        // Only the open waypoint at x = 3 may be chosen; the one at x = -3 lies behind a
        // box-collider wall at x = -1.5, and the third sits at z = 8.
        NavigatePoint open = MakeMarker<NavigatePoint>("open", 3, 0);
        MakeMarker<NavigatePoint>("walled", -3, 0);
        MakeMarker<obstacle>("wall", -1.5f, 0, 9).gameObject.AddComponent<BoxCollider>();
        MakeMarker<NavigatePoint>("off the ground", 0, 8);
        Engine.Step();
        Assert.Equal(open.transform.position.x, Target(npc).x, 3);
        // Lines toward a waypoint are grey, unlike the green ones toward a fighter in Opponents.
        Assert.Equal(Color.grey, Gizmos.drawn[0].color);

        // At 3 m/s along z, the NPC draws no lines and within 12 steps turns until forward.z is
        // below 0.7.
        npc.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
        Steps(2);
        Assert.Empty(Gizmos.drawn);
        Steps(10);
        Assert.True(npc.transform.forward.z < 0.7f);
    }

    // Where the gizmo lines lead, the middle of the corridor to the NPC's target.
    static Vector3 Target(NPC npc) {
        // The list is cleared first, so only this call's two lines are counted; their end points
        // are averaged.
        Gizmos.drawn.Clear();
        npc.SendMessage("OnDrawGizmos");
        Assert.Equal(2, Gizmos.drawn.Count);
        return (Gizmos.drawn[0].to + Gizmos.drawn[1].to) / 2;
    }

    [Fact]
    public void NameLabels() {
        Camera camera = Field();
        NPC npc = Fighter<NPC>("npc", 2, 1);
        Engine.Step();
        KeyValuePair<Rect, string> label = Assert.Single(GUI.drawn);
        // The label must be centred on the NPC's screen x with its bottom edge 70 px above it; GUI
        // y grows downward, hence Screen.height - screen.y.
        Vector3 screen = camera.WorldToScreenPoint(npc.transform.position);
        Assert.Equal(npc.showName, label.Value);
        Assert.Equal(screen.x, label.Key.x + label.Key.width / 2, 2);
        Assert.Equal(Screen.height - screen.y - 70, label.Key.y + label.Key.height, 2);
        Assert.Equal(30, GUI.skin.label.fontSize);

        NavigatePoint waypoint = MakeMarker<NavigatePoint>("waypoint", 2, 4);
        // Once a waypoint and an object named nRank exist, no labels are drawn and the NPC heads
        // for the waypoint, its line ending 0.2 from it.
        Make("nRank");
        Steps(2);
        Assert.Empty(GUI.drawn);
        Assert.Equal(waypoint.transform.position.z, Target(npc).z, 3);
        Assert.Equal(0.2f, (Gizmos.drawn[0].to - waypoint.transform.position).magnitude, 3);
    }

    [Fact]
    public void Scenery() {
        GenerateGround ground = MakeGround(2);
        BrickFall brick = Make("brick").AddComponent<BrickFall>();
        brick.fallingTime = 0.1f;
        AutoRotate spin = Make("spin").AddComponent<AutoRotate>();
        spin.speed = 90;
        eyeAnimate eye = Make("eye").AddComponent<eyeAnimate>();
        Engine.Step();
        // Each of the four tiles has a first child straight below its centre, at y = -0.5 on layer
        // 10.
        for (int i = 0; i < 4; i++) {
            Transform tile = ground.transform.GetChild(i);
            Transform col = tile.GetChild(0);
            Assert.Equal(new Vector2(tile.position.x, tile.position.z).ToString(), new Vector2(col.position.x, col.position.z).ToString());
            Assert.Equal(-0.5f, col.position.y);
            Assert.Equal(10, col.gameObject.layer);
        }
        // One step at 90 degrees per second gives 1.8 degrees, so a step lasts 0.02 s.
        Assert.Equal(1.8f, spin.transform.rotation.eulerAngles.y, 3);

        // After five steps the brick tilts but has not dropped; fifty steps later it is below y =
        // 0.
        Steps(5);
        Assert.True(brick.transform.rotation.w < 1);
        Assert.Equal(0f, brick.transform.position.y);
        Steps(50);
        Assert.True(brick.transform.position.y < 0);

        // The eye's y scale is unchanged after 24 steps and changes within the next 20.
        float closed = eye.transform.localScale.y;
        Steps(24);
        Assert.Equal(closed, eye.transform.localScale.y);
        Steps(20);
        Assert.NotEqual(closed, eye.transform.localScale.y);
    }

    [Fact]
    public void Player_WinsAsTheOnlyOneAlive() {
        Field();
        Player player = MakePlayer(0);
        Recorder said = player.gameObject.AddComponent<Recorder>();
        Character other = Fighter<Character>("other", 3, 3);
        Engine.Step();
        // Dropping the only other fighter makes the player the winner: rank 1, no kills, record
        // text win.
        other.transform.position = new Vector3(3, -2, 3);
        Steps(2);
        Assert.Equal("win", said.got[1]);
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(new[] { "1", "0", "win" }, Texts());
    }

    static string[] Texts() {
        // GameObject.Find returns only active objects, so all three text objects must be active.
        return new[] { "nRank", "nKill", "record" }.Select(n => GameObject.Find(n).GetComponent<TextMeshProUGUI>().text).ToArray();
    }
}
