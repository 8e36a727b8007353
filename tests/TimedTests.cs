using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimedTests : SceneTest {
    [Fact]
    public void J13_TimedChanges() {
        MoveAction move = Add<MoveAction>();
        move.AutoPlay = true;
        move.time = 0.1f;
        move.Target = new Vector3(1, 0, 0);
        move.FinishMsg = "moved";
        Recorder log = move.gameObject.AddComponent<Recorder>();

        Engine.Step();
        Assert.Equal(0.2f, move.transform.localPosition.x, 3);
        Steps(5);
        Assert.Equal(1f, move.transform.localPosition.x, 3);
        Assert.Single(log.got, "moved");
    }

    [Fact]
    public void TimedChanges_ApplyAtOnceForTimeZeroAndStopRestores() {
        FloatVar value = Add<FloatVar>();
        changValue change = value.gameObject.AddComponent<changValue>();
        change.defaultV = 5;
        Engine.Step();
        change.SendMessage("OnMsg", "begin");
        Assert.Equal(5f, value.val, 3);
        change.SendMessage("OnMsg", "stop");
        Assert.Equal(1f, value.val, 3);

        Transform target = Add<Transform>("target");
        target.position = new Vector3(0, 4, 0);
        target.localScale = new Vector3(3, 3, 3);
        ChangeTransformAction changeTransform = Add<ChangeTransformAction>();
        changeTransform.target = target;
        changeTransform.changePosition = changeTransform.changeSale = true;
        changeTransform.time = 1;
        Engine.Step();
        changeTransform.SendMessage("OnMsg", "begin");
        for (int i = 0; i < 25; i++) {
            changeTransform.SendMessage("OnMsg", "Update");
        }
        Assert.Equal(2f, changeTransform.transform.position.y, 2);
        Assert.Equal(2f, changeTransform.transform.localScale.x, 2);
        changeTransform.SendMessage("OnMsg", "stop");
        changeTransform.SendMessage("OnMsg", "Update");
        Assert.Equal(0f, changeTransform.transform.position.y, 3);
        Assert.Equal(1f, changeTransform.transform.localScale.x, 3);
    }

    [Fact]
    public void ScaleUp_SwapReversesTheNextBegin() {
        scaleUp grow = Add<scaleUp>();
        grow.multiple = 2;
        grow.swap = true;
        Engine.Step();
        grow.SendMessage("OnMsg", "begin");
        Assert.Equal(2f, grow.transform.localScale.x, 3);
        grow.SendMessage("OnMsg", "begin");
        Assert.Equal(1f, grow.transform.localScale.x, 3);
    }

    [Fact]
    public void CirculateCopyImageAndSinMove_FollowTheirPaths() {
        Transform center = Add<Transform>("center");
        CirculateAction circulate = Add<CirculateAction>();
        circulate.center = center;
        circulate.obj = Add<Transform>("orbit");
        circulate.obj.position = new Vector3(1, 0, 0);
        circulate.time = 0.08f;
        circulate.SendMessage("OnMsg", "begin");
        circulate.SendMessage("OnMsg", "Update");
        Assert.Equal(-1f, circulate.obj.position.z, 3);
        circulate.SendMessage("OnMsg", "stop");
        Assert.Equal(1f, circulate.obj.position.x, 3);

        CopyImageAction copy = Add<CopyImageAction>();
        copy.obj = Add<Image>();
        copy.obj.fillAmount = 0;
        copy.target = Add<Image>();
        copy.target.sprite = new Sprite();
        copy.time = 0.04f;
        copy.SendMessage("OnMsg", "begin");
        copy.SendMessage("OnMsg", "Update");
        Assert.Same(copy.target.sprite, copy.obj.sprite);
        Assert.Equal(0.5f, copy.obj.fillAmount, 3);

        SinMove2 sin = Add<SinMove2>();
        sin.begin = Add<Transform>("from");
        sin.end = Add<Transform>("to");
        sin.end.position = new Vector3(0, 2, 0);
        sin.Cycle = 0.04f;
        Engine.Step();
        sin.SendMessage("OnMsg", "begin");
        sin.SendMessage("OnMsg", "Update");
        Assert.Equal(1f, sin.transform.position.y, 3);
    }

    [Fact]
    public void J14_Sequences() {
        CustomTimeSquence sequence = Add<CustomTimeSquence>("sequence");
        sequence.AutoPlay = true;
        sequence.Times = new List<float> { 0.03f, 0.03f };
        sequence.TimeScale = 2;
        sequence.loopTime = 2;
        sequence.FinishMsg = "done";
        Recorder log = sequence.gameObject.AddComponent<Recorder>();
        SetActiveInOrder shows = Add<SetActiveInOrder>("shows", sequence.gameObject);
        GameObject first = new GameObject("first");
        first.transform.parent = shows.transform;
        GameObject second = new GameObject("second");
        second.transform.parent = shows.transform;
        DoActionInOrder order = Add<DoActionInOrder>("order", sequence.gameObject);
        Recorder act0 = Add<Recorder>("act0", order.gameObject);
        Recorder act1 = Add<Recorder>("act1", order.gameObject);
        GIF gif = Add<GIF>("gif");
        gif.AutoPlay = true;
        gif.Times = new List<float> { 0.05f };
        gif.loopTime = 3;
        gif.sprites = new[] { new Sprite(), new Sprite() };
        Image frame = gif.gameObject.AddComponent<Image>();

        Steps(4);
        Assert.Equal(new[] { "begin" }, act0.got.FindAll(m => m != "Update"));
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);
        Assert.Same(gif.sprites[0], frame.sprite);
        Steps(10);
        Assert.Equal(new[] { "begin", "begin" }, act1.got.FindAll(m => m != "Update"));
        Assert.Contains("Update", act1.got);
        Assert.Single(log.got, "done");
        Assert.True(first.activeSelf);
        Assert.Same(gif.sprites[0], frame.sprite);
    }
}
