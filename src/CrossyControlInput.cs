/*
 * Turns the first touch into a swipe direction, published through the static instance as lastSwipe
 * and lastSwipeTime for other code to poll. A touch starts as a possible swipe on both axes,
 * moving too far on one axis rules out the other, and on release a quick enough touch is
 * classified.
 */
using UnityEngine;

public class CrossyControlInput : MonoBehaviour {
    public static CrossyControlInput instance;

    void Awake() {
        // The last instance to wake is the one others reach.
        instance = this;
    }

    public enum SwipeDirection {
        None,
        Up,
        Down,
        Right,
        Left
    }

    private float startTime;
    private Vector2 startPos;
    private bool couldBeSwipeX;
    private bool couldBeSwipeY;
    public SwipeDirection lastSwipe;
    public float lastSwipeTime;
    private float comfortZoneY = 150f;
    private float comfortZoneX = 150f;
    private float minSwipeDistY = 10f;
    private float minSwipeDistX = 5f;
    public float maxSwipeTime = 2.0f;

    void Update() {
        // Only touch 0 counts; frames without touches change nothing.
        if (Input.touchCount == 0) return;
        Touch touch = Input.GetTouch(0);
        switch (touch.phase) {
            case TouchPhase.Began:
                couldBeSwipeX = true;
                couldBeSwipeY = true;
                startPos = touch.position;
                startTime = Time.time;
                break;
            case TouchPhase.Moved:
                // Drifting sideways past a comfort zone rules out a swipe along the other axis.
                if (Mathf.Abs(touch.position.x - startPos.x) > comfortZoneX) couldBeSwipeY = false;
                if (Mathf.Abs(touch.position.y - startPos.y) > comfortZoneY) couldBeSwipeX = false;
                break;
            case TouchPhase.Ended:
                // Touches held longer than maxSwipeTime (2 s by default) are dropped, leaving
                // lastSwipe unchanged.
                if (Time.time - startTime > maxSwipeTime) break;
                float distX = touch.position.x - startPos.x;
                float distY = touch.position.y - startPos.y;
                // Vertical is tested first: a release 40 px up and 30 px right yields Up, since
                // the X test sits in the else branch.
                if (couldBeSwipeY && Mathf.Abs(distY) > minSwipeDistY) OnSwipe(distY > 0 ? SwipeDirection.Up : SwipeDirection.Down);
                else if (couldBeSwipeX && Mathf.Abs(distX) > minSwipeDistX) OnSwipe(distX > 0 ? SwipeDirection.Right : SwipeDirection.Left);
                break;
        }
    }

    void OnSwipe(SwipeDirection direction) {
        // lastSwipe stays set until the next swipe, so lastSwipeTime is what tells a repeated
        // direction apart.
        lastSwipe = direction;
        lastSwipeTime = Time.time;
    }
}
