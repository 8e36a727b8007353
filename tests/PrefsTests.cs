/*
 * Tests language switching, player preferences, the GC message action, quitting, scene loading,
 * property setting by name and the TextMesh Pro benchmark spawner. Preferences start empty in
 * every test. Text carrying AutoTextAction updates on the Engine.Step after the language
 * preference changes.
 */
using System.Collections.Generic;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PrefsTests : SceneTest {
    [Fact]
    public void LanguagePreferencesScenes() {
        // The English text expected for the title is its parent's name, Start game. The original
        // text stays until the language switches.
        GameObject menu = new GameObject("Start game");
        Text title = Add<Text>("title", menu);
        title.text = "开始";
        title.gameObject.AddComponent<AutoTextAction>();
        switchLangageAction language = Add<switchLangageAction>();
        language.FinishMsg = "switched";
        Recorder heard = language.gameObject.AddComponent<Recorder>();
        Engine.Step();
        Assert.Equal("开始", title.text);
        // Two begins leave the preference at english. The title changes only on the next step.
        Say(language, "begin", "begin");
        Assert.Contains("switched", heard.got);
        Engine.Step();
        Assert.Equal("english", PlayerPrefs.GetString("language"));
        Assert.Equal("Start game", title.text);

        playerPrefsAction save = Add<playerPrefsAction>();
        save.type = playerPrefsAction.SetType.INT;
        save.Attributename = "level";
        save.value = "3";
        save.FinishMsg = "saved";
        Recorder log = save.gameObject.AddComponent<Recorder>();
        Say(save, "begin");
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        // GC ignores go until BeginAction is set to go, and only then sends collected. Both go
        // messages appear because the Recorder shares its object and logs every message.
        GC collect = log.gameObject.AddComponent<GC>();
        collect.FinishMsg = "collected";
        Say(collect, "go");
        collect.BeginAction = "go";
        Say(collect, "go");
        Assert.Equal(new[] { "saved", "begin", "go", "go", "collected" }, log.got);

        bool quit = false;
        Application.quitting += () => quit = true;
        Say(Add<ExitAction>(), "begin");
        Assert.True(quit);

        stringVarable next = Add<stringVarable>();
        next.val = "Arena";
        loadSceneAction load = Add<loadSceneAction>();
        load.scene = "Menu";
        // sceneSource overrides scene, so Arena loads instead of Menu and the earlier scene's
        // objects are gone.
        load.sceneSource = next;
        Say(load, "begin");
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Start game"));
    }

    [Fact]
    public void Preferences_SwapRestoresAStringAndFloatsParse() {
        PlayerPrefs.SetString("language", "chinese");
        // type is left unset, and the GetString checks show the value being written as a string.
        // The existing chinese value is what swap restores.
        playerPrefsAction save = Add<playerPrefsAction>();
        save.Attributename = "language";
        save.value = "english";
        save.swap = true;
        Say(save, "begin");
        Assert.Equal("english", PlayerPrefs.GetString("language"));
        Say(save, "begin");
        Assert.Equal("chinese", PlayerPrefs.GetString("language"));
        save.type = playerPrefsAction.SetType.FLOAT;
        save.Attributename = "volume";
        save.value = "0.5";
        Say(save, "begin");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("volume"));

        TextMesh sign = Add<TextMesh>("sign", new GameObject("Exit"));
        sign.text = "退出";
        AutoTextAction auto = sign.gameObject.AddComponent<AutoTextAction>();
        auto.englishText = "Quit";
        Engine.Step();
        PlayerPrefs.SetString("language", "english");
        Engine.Step();
        Assert.Equal("Quit", sign.text);
        // Any language other than english is expected to bring the original text back.
        PlayerPrefs.SetString("language", "french");
        Engine.Step();
        Assert.Equal("退出", sign.text);
    }

    [Fact]
    public void SetAProperty() {
        GameObject hud = new GameObject("hud");
        Text label = hud.AddComponent<Text>();
        FloatVar volume = hud.AddComponent<FloatVar>();
        GameObject actions = new GameObject("actions");
        PropertyAction setText = actions.AddComponent<PropertyAction>();
        // Say uses SendMessage, which reaches every component on actions, so one begin runs both
        // PropertyActions. Their gameObject field selects hud as the object whose property is set.
        setText.gameObject = hud;
        setText.propertyName = "text";
        setText.value = "Ready";
        PropertyAction setVolume = actions.AddComponent<PropertyAction>();
        setVolume.gameObject = hud;
        // val names the FloatVar's field, and 0.25 is parsed as a float.
        setVolume.type = PropertyAction.SetType.FLOAT;
        setVolume.propertyName = "val";
        setVolume.value = "0.25";

        Say(setText, "begin");
        Assert.Equal("Ready", label.text);
        Assert.Equal(0.25f, volume.val);
    }

    [Fact]
    public void TextBenchmark() {
        // The default spawn type creates TextMeshPro labels named New Game Object. FindAll hides
        // each label it finds, so Find moves on to the next one.
        Benchmark03 tmp = Add<Benchmark03>();
        tmp.NumberOfNPC = 3;
        Engine.Step();
        List<TextMeshPro> labels = FindAll<TextMeshPro>("New Game Object");
        Assert.Equal(3, labels.Count);
        Assert.All(labels, l => Assert.Equal("@", l.text));
        Assert.Equal(new Color(1, 1, 0), labels[0].color);

        Benchmark03 mesh = Add<Benchmark03>();
        // SpawnType 1 creates TextMesh objects that use TheFont's material. The earlier labels are
        // already hidden, so only these two are found.
        mesh.SpawnType = 1;
        mesh.NumberOfNPC = 2;
        mesh.TheFont = new Font { material = new Material() };
        Engine.Step();
        List<TextMesh> meshes = FindAll<TextMesh>("New Game Object");
        Assert.Equal(2, meshes.Count);
        Assert.Same(mesh.TheFont.material, meshes[1].GetComponent<Renderer>().sharedMaterial);
        Assert.Equal(new Color(1, 1, 0), meshes[1].color);
    }
}
