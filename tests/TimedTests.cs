/*
 * Tests actions that change values over time, driven either by Engine.Step or by sending Update
 * messages directly. It checks finish messages, stop restoring starting values, swap reversing a
 * change, and looping sequences. The expected values are fractions of each action's time, so
 * changing a time changes how many steps or Updates the assertions need.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimedTests : SceneTest {
    [Fact]
    public void TimedChanges() {
        MoveAction move = Add<MoveAction>();
        move.AutoPlay = true;
        move.time = 0.1f;
        move.Target = new Vector3(1, 0, 0);
        move.FinishMsg = "moved";
        Recorder log = move.gameObject.AddComponent<Recorder>();

        Engine.Step();
        // After one step x is expected to be 0.2, a fifth of the way. The further steps end
        // exactly at the target, and moved is sent once.
        Assert.Equal(0.2f, move.transform.localPosition.x, 3);
        Steps(5);
        Assert.Equal(1f, move.transform.localPosition.x, 3);
        Assert.Single(log.got, "moved");
    }

    [Fact]
    public void TimedChanges_ApplyAtOnceForTimeZeroStopRestoresAndSwapReverses() {
        FloatVar value = Add<FloatVar>();
        changValue change = value.gameObject.AddComponent<changValue>();
        // With no time set, the change applies at once: begin sets 5 and sends done. Stop puts
        // back 1, the value held before.
        change.defaultV = 5;
        change.FinishMsg = "done";
        Recorder log = value.gameObject.AddComponent<Recorder>();
        Engine.Step();
        Say(change, "begin");
        Assert.Equal(5f, value.val, 3);
        Assert.Contains("done", log.got);
        Say(change, "stop");
        Assert.Equal(1f, value.val, 3);

        Transform target = Add<Transform>("target");
        target.position = new Vector3(0, 4, 0);
        target.localScale = new Vector3(3, 3, 3);
        ChangeTransformAction changeTransform = Add<ChangeTransformAction>();
        changeTransform.target = target;
        // changeSale adds scale to position. The target is at y 4 with scale 3 and the mover
        // starts at 0 and 1, so the halfway point expected after 25 Updates is 2 for both.
        changeTransform.changePosition = changeTransform.changeSale = true;
        changeTransform.time = 1;
        Engine.Step();
        Say(changeTransform, "begin");
        for (int i = 0; i < 25; i++) {
            Say(changeTransform, "Update");
        }
        Assert.Equal(2f, changeTransform.transform.position.y, 2);
        Assert.Equal(2f, changeTransform.transform.localScale.x, 2);
        // Stop followed by one Update is expected to return both to their starting values.
        Say(changeTransform, "stop", "Update");
        Assert.Equal(0f, changeTransform.transform.position.y, 3);
        Assert.Equal(1f, changeTransform.transform.localScale.x, 3);

        scaleUp grow = Add<scaleUp>();
        grow.multiple = 2;
        // With swap, the second begin undoes the doubling.
        grow.swap = true;
        Engine.Step();
        Say(grow, "begin");
        Assert.Equal(2f, grow.transform.localScale.x, 3);
        Say(grow, "begin");
        Assert.Equal(1f, grow.transform.localScale.x, 3);
    }

    [Fact]
    public void CirculateAndCopyImage_FollowTheirPaths() {
        Transform center = Add<Transform>("center");
        CirculateAction circulate = Add<CirculateAction>();
        circulate.center = center;
        circulate.obj = Add<Transform>("orbit");
        circulate.obj.position = new Vector3(1, 0, 0);
        // With time 0.08, one Update is expected to carry the orbit a quarter turn about the
        // center, from x 1 to z -1. Stop returns it to the start.
        circulate.time = 0.08f;
        Say(circulate, "begin", "Update");
        Assert.Equal(-1f, circulate.obj.position.z, 3);
        Say(circulate, "stop");
        Assert.Equal(1f, circulate.obj.position.x, 3);

        CopyImageAction copy = Add<CopyImageAction>();
        copy.obj = Add<Image>();
        copy.obj.fillAmount = 0;
        copy.target = Add<Image>();
        copy.target.sprite = new Sprite();
        // The sprite is copied at once. One Update is expected to fill half of the 0.04 time, and
        // stop clears the sprite.
        copy.time = 0.04f;
        Say(copy, "begin", "Update");
        Assert.Same(copy.target.sprite, copy.obj.sprite);
        Assert.Equal(0.5f, copy.obj.fillAmount, 3);
        Say(copy, "stop");
        Assert.Null(copy.obj.sprite);
    }

    [Fact]
    public void Sequences() {
        CustomTimeSquence sequence = Add<CustomTimeSquence>("sequence");
        sequence.AutoPlay = true;
        // Two 0.03 intervals at TimeScale 2, looped twice. SetActiveInOrder and DoActionInOrder
        // share the sequence's object and are expected to advance through their children as it
        // runs.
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

        // After four steps only the first entries have run: act0 got one begin, and second is the
        // active child.
        Steps(4);
        Assert.Equal(new[] { "begin" }, act0.got.FindAll(m => m != "Update"));
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);
        Assert.Same(gif.sprites[0], frame.sprite);
        // Ten more steps finish both loops. act1 ran twice and also got Update, done was sent
        // once, and the gif ends back on its first sprite.
        Steps(10);
        Assert.Equal(new[] { "begin", "begin" }, act1.got.FindAll(m => m != "Update"));
        Assert.Contains("Update", act1.got);
        Assert.Single(log.got, "done");
        Assert.True(first.activeSelf);
        Assert.Same(gif.sprites[0], frame.sprite);
        // With zero times, one begin and one Update are expected to finish the whole sequence
        // again, sending done a second time.
        sequence.Times = new List<float> { 0, 0 };
        Say(sequence, "begin", "Update");
        Assert.Equal(2, log.got.FindAll("done".Equals).Count);
    }
}
