/*
 * Tests actions that call named methods on other objects, switch a bool message, retarget a
 * dispatcher, forward messages and run only while a condition holds. Recorder logs both OnMsg
 * messages and its Ping and Toggle calls in one list, so got shows their order and arguments
 * together.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MessageTests : SceneTest {
    [Fact]
    public void Messages() {
        MessageDispatcher dispatcher = Add<MessageDispatcher>("dispatcher");
        Recorder receiver = Add<Recorder>("receiver");
        // No methodName is set here, and the expected Ping:hi matches this object's name.
        sendUnityMessageAction send = Add<sendUnityMessageAction>("Ping", dispatcher.gameObject);
        send.target = receiver.gameObject;
        send.argument = "hi";
        send.FinishMsg = "sent";
        Recorder sendLog = send.gameObject.AddComponent<Recorder>();
        SwitchUnityMessage toggle = Add<SwitchUnityMessage>("Toggle", dispatcher.gameObject);
        toggle.target = receiver.gameObject;
        toggle.swap = true;
        DispatcherTargetChanger changer = Add<DispatcherTargetChanger>("changer");
        changer.mesageDispatcher = dispatcher;
        changer.target = toggle.gameObject;
        TranslateMessageAction auto = Add<TranslateMessageAction>("auto");
        // On the first step, auto forwards begin to the dispatcher, which runs its child actions.
        // The send's Recorder then logs sent followed by begin.
        auto.AutoPlay = true;
        auto.target = dispatcher.gameObject;
        auto.msg = "begin";

        Engine.Step();
        Assert.Equal(new[] { "Ping:hi" }, receiver.got);
        Assert.Equal(new[] { "sent", "begin" }, sendLog.got);

        // Two begins on the changer point the dispatcher at the toggle. Because toggle swaps, it
        // is expected to send True and then False, and the send's log gets stop as its third
        // entry.
        Say(changer, "begin", "begin");
        Assert.Equal(new[] { "Ping:hi", "Toggle:True", "Toggle:False" }, receiver.got);
        Assert.Equal("stop", sendLog.got[2]);
    }

    [Fact]
    public void Actions_RunOnBeginMessagesWhenTheirConditionHolds() {
        Recorder receiver = Add<Recorder>("receiver");
        TranslateMessageAction translate = Add<TranslateMessageAction>();
        translate.target = receiver.gameObject;
        translate.msg = "go";
        translate.BeginMsgs = new[] { "again" };
        BoolVar gate = Add<BoolVar>();
        translate.ActionCondiction = gate;

        // again counts as a begin message and other is ignored. Once the gate is false the last
        // begin does nothing, so go appears only twice.
        Say(translate, "begin", "again", "other");
        gate.value = false;
        Say(translate, "begin");
        Assert.Equal(new[] { "go", "go" }, receiver.got);
    }

    [Fact]
    public void SendUnityMessage_BroadcastsAnObjectAndReportsAMissingReceiver() {
        GameObject root = new GameObject("root");
        Recorder child = Add<Recorder>("child", root);
        sendUnityMessageAction send = Add<sendUnityMessageAction>();
        send.target = root;
        send.methodName = "Ping";
        send.brocast = true;
        send.argumentObject = new GameObject("payload");
        Engine.Step();
        Say(send, "begin");
        Assert.Equal(new[] { "Ping:payload" }, child.got);

        send.brocast = false;
        send.argumentObject = null;
        // With broadcast off and no Ping method on root itself, an error naming Ping is expected
        // on Console.Error. The error stream is captured and then restored in finally.
        send.requireReceiver = true;
        StringWriter errors = new StringWriter();
        TextWriter saved = System.Console.Error;
        System.Console.SetError(errors);
        try {
            Say(send, "begin");
        } finally {
            System.Console.SetError(saved);
        }
        Assert.Contains("Ping", errors.ToString());
    }
}
