/*
 * Tests the visibility, animation, audio, material, shader keyword and text actions. Each test
 * builds objects with Add, sends them messages with Say and then checks the engine state. The
 * SceneTest constructor clears the scene before every test, so each Fact builds its own objects.
 * Swap flags are tested by sending begin twice and expecting the second send to undo the first.
 * Actions without swap are undone by stop.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LookTests : SceneTest {
    [Fact]
    public void ShowAndHide() {
        // The item is parented under the action's object. With self off and child on, only the
        // child's active state is expected to change.
        SetActiveAction hide = Add<SetActiveAction>("panel");
        GameObject item = new GameObject("item");
        item.transform.parent = hide.transform;
        hide.self = false;
        hide.child = true;
        hide.active = false;
        hide.swap = true;
        // Because swap is set, the second begin is expected to show the child again rather than
        // hide it a second time.
        Say(hide, "begin");
        Assert.False(item.activeSelf);
        Say(hide, "begin");
        Assert.True(item.activeSelf);

        // SetActivceRef reaches its object through a GameObjectRef rather than directly. Stop is
        // expected to restore the active state that begin changed.
        GameObjectRef reference = Add<GameObjectRef>();
        reference.reference = new GameObject("shown");
        SetActivceRef byRef = Add<SetActivceRef>();
        byRef.target = reference;
        byRef.active = false;
        Say(byRef, "begin");
        Assert.False(reference.reference.activeSelf);
        Say(byRef, "stop");
        Assert.True(reference.reference.activeSelf);

        EnableRenderer enable = Add<EnableRenderer>();
        // The Renderer sits on the action's own object, which is where EnableRenderer is expected
        // to find it.
        Renderer renderer = enable.gameObject.AddComponent<Renderer>();
        enable.enable = false;
        Say(enable, "begin");
        Assert.False(renderer.enabled);
        Say(enable, "stop");
        Assert.True(renderer.enabled);
    }

    [Fact]
    public void AnimationAndSound() {
        Animation animation = Add<Animation>("model");
        AnimationClip wave = new AnimationClip { name = "wave", length = 0.1f };
        animation.AddClip(wave, "wave");
        // Both actions are added under the animation's object. The assertions expect them to drive
        // that Animation.
        AnimationAction play = Add<AnimationAction>("play", animation.gameObject);
        play.animationclip = wave;
        // AutoPlay starts the clip on the first Engine.Step with no begin message. The Recorder on
        // the same object should get played once, when the clip ends.
        play.AutoPlay = true;
        play.FinishMsg = "played";
        Recorder log = play.gameObject.AddComponent<Recorder>();
        AnimationSpeedAction speed = Add<AnimationSpeedAction>("speed", animation.gameObject);
        speed.AnimationSpeed = 2;

        Engine.Step();
        Assert.True(animation.IsPlaying("wave"));
        // At speed 2 the 0.1 clip is expected to finish within two steps. Stop then resets every
        // state's speed to 1.
        Say(speed, "begin");
        Steps(2);
        Assert.False(animation.isPlaying);
        Assert.Single(log.got, "played");
        Say(speed, "stop");
        foreach (AnimationState state in animation) {
            Assert.Equal(1f, state.speed);
        }

        AudioSource music = Add<AudioSource>("music");
        AudioAction audio = music.gameObject.AddComponent<AudioAction>();
        AudioTurnOffAction off = Add<AudioTurnOffAction>("off", music.gameObject);
        Engine.Step();
        Say(audio, "begin");
        Assert.True(music.isPlaying);
        // Begin is expected to stop the music that audio started, and stop is expected to play it
        // again.
        Say(off, "begin");
        Assert.False(music.isPlaying);
        Say(off, "stop");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void LooksAndText() {
        Renderer renderer = Add<Renderer>("box");
        setColorAction color = renderer.gameObject.AddComponent<setColorAction>();
        color.c = Color.green;
        // With swap on, the second begin is expected to put back white, the colour the material
        // had before the first begin.
        color.swap = true;
        Engine.Step();
        Say(color, "begin");
        Assert.Equal(Color.green, renderer.material.color);
        Say(color, "begin");
        Assert.Equal(Color.white, renderer.material.color);

        // Three actions write into one material: a bool set to true, a bool switched from its
        // unset state, and floats. The floats come from a FloatVar reached through a MatterailRef,
        // and valueNames and values are paired by index, so _B gets 3.
        Material glow = new Material();
        setMaterailBoolAction setBool = Add<setMaterailBoolAction>();
        setBool.materail = glow;
        setBool.valueName = "_On";
        setBool.Value = true;
        Say(setBool, "begin");
        switchMaterailBoolAction switchBool = Add<switchMaterailBoolAction>();
        switchBool.materail = glow;
        switchBool.valueName = "_Off";
        Say(switchBool, "begin");
        FloatVar level = Add<FloatVar>();
        level.val = 0.7f;
        MatterailRef glowRef = Add<MatterailRef>();
        glowRef.reference = glow;
        setMaterailFloatAction setFloat = Add<setMaterailFloatAction>();
        setFloat.materailRef = glowRef;
        setFloat.valueName = "_Level";
        setFloat.value = level;
        setFloat.valueNames = new List<string> { "_A", "_B" };
        setFloat.values = new List<float> { 2, 3 };
        Say(setFloat, "begin");
        // Bool properties are read back as ints, where 1 means on.
        Assert.Equal(1, glow.GetInt("_On"));
        Assert.Equal(1, glow.GetInt("_Off"));
        Assert.Equal(0.7f, glow.GetFloat("_Level"));
        Assert.Equal(3f, glow.GetFloat("_B"));

        Texture skin = new Texture();
        SetRenderMaterailParameterAction texture = renderer.gameObject.AddComponent<SetRenderMaterailParameterAction>();
        texture.texture = skin;
        // The texture is sent before glow is assigned to the renderer, yet the assertion expects
        // it on glow.
        Say(texture, "begin");
        SetMaterialAction material = renderer.gameObject.AddComponent<SetMaterialAction>();
        material.materail = glow;
        Say(material, "begin");
        Assert.Same(glow, renderer.material);
        Assert.Same(skin, glow.mainTexture);

        changeShaderKeyWordAction keyword = Add<changeShaderKeyWordAction>();
        keyword.keyword = "FOG";
        // With default settings each begin flips the global keyword, so after two begins FOG is
        // off again.
        Say(keyword, "begin");
        Assert.True(Shader.IsKeywordEnabled("FOG"));
        Say(keyword, "begin");
        Assert.False(Shader.IsKeywordEnabled("FOG"));

        TextMesh label = Add<TextMesh>("label");
        setTextAction text = Add<setTextAction>("text", label.gameObject);
        text.value = "Go";
        SetTextColorAction textColor = Add<SetTextColorAction>();
        textColor.target = label;
        // The step comes before the text messages are sent. With no colour set, the text colour is
        // expected to be black.
        Engine.Step();
        Say(text, "begin");
        Say(textColor, "begin");
        Assert.Equal("Go", label.text);
        Assert.Equal(Color.black, label.color);
    }

    [Fact]
    public void Looks_SwapRestoresTheEarlierValues() {
        Material material = new Material();
        // The starting values are set first so that the swap has earlier values to restore.
        material.SetFloat("_Level", 0.3f);
        material.SetFloat("_A", 9);
        setMaterailFloatAction setFloat = Add<setMaterailFloatAction>();
        setFloat.materail = material;
        setFloat.valueName = "_Level";
        // No value variable is set, so defaultValue 0.8 is written. The second begin is expected
        // to restore 0.3, and also 9 on the paired _A.
        setFloat.defaultValue = 0.8f;
        setFloat.valueNames = new List<string> { "_A" };
        setFloat.values = new List<float> { 2 };
        setFloat.swap = true;
        Say(setFloat, "begin");
        Assert.Equal(0.8f, material.GetFloat("_Level"));
        Say(setFloat, "begin");
        Assert.Equal(0.3f, material.GetFloat("_Level"));
        Assert.Equal(9f, material.GetFloat("_A"));

        changeShaderKeyWordAction keyword = Add<changeShaderKeyWordAction>();
        keyword.keyword = "SWAP_RAIN";
        keyword.type = changeShaderKeyWordAction.SetType.VALUE;
        keyword.value = true;
        keyword.swap = true;
        Say(keyword, "begin");
        Assert.True(Shader.IsKeywordEnabled("SWAP_RAIN"));
        Say(keyword, "begin");
        Assert.False(Shader.IsKeywordEnabled("SWAP_RAIN"));
        // With swap still on, the keyword is off after the second begin. Under CONDICTION a
        // freshly added BoolVar is then expected to enable it.
        keyword.type = changeShaderKeyWordAction.SetType.CONDICTION;
        keyword.enableCondiction = Add<BoolVar>();
        Say(keyword, "begin");
        Assert.True(Shader.IsKeywordEnabled("SWAP_RAIN"));
    }
}
