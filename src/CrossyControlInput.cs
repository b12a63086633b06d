using UnityEngine;

public class CrossyControlInput : MonoBehaviour {
    public static CrossyControlInput instance;

    void Awake() {
        // The last instance to wake becomes the shared one.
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
    /// <summary>
    /// Horizontal swipes need half the travel of vertical ones, 5 against 10.
    /// </summary>
    private float minSwipeDistX = 5f;
    public float maxSwipeTime = 2.0f;
}
