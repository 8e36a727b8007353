// Stand-in for the FingerGestures touch plug-in: the gesture events the host sends to the player as messages.
using UnityEngine;

public class DragGesture {
    public Vector2 Position;
    public Vector2 DeltaMove;
}

public class FingerDownEvent {
    public Vector2 Position;
}

public class FingerUpEvent {
}
