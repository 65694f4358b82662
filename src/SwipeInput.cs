using UnityEngine;

/// <summary>
/// Reads the pointer each frame and reports a tap, a double tap or a swipe for exactly one frame.
/// </summary>
public class SwipeInput : MonoBehaviour
{
    public static SwipeInput Instance;

    // A release within deadZone pixels of the press is a tap; further away it is a swipe.
    public float deadZone = 100f;
    public float doubleTapTime = 0.3f;

    public bool Tap { get; private set; }
    public bool DoubleTap { get; private set; }
    public bool SwipeUp { get; private set; }
    public bool SwipeDown { get; private set; }
    public bool SwipeLeft { get; private set; }
    public bool SwipeRight { get; private set; }

    Vector3 startTouch;
    bool isDragging;
    float lastTapTime = float.NegativeInfinity;

    void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        Tap = DoubleTap = SwipeUp = SwipeDown = SwipeLeft = SwipeRight = false;

        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
            startTouch = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0) && isDragging)
        {
            isDragging = false;
            Vector3 swipeDelta = Input.mousePosition - startTouch;

            if (swipeDelta.magnitude < deadZone)
            {
                Tap = true;
                DoubleTap = Time.time - lastTapTime <= doubleTapTime;
                lastTapTime = Time.time;
            }
            // The main direction wins: screen y grows upwards.
            else if (Mathf.Abs(swipeDelta.x) > Mathf.Abs(swipeDelta.y))
            {
                SwipeRight = swipeDelta.x > 0;
                SwipeLeft = !SwipeRight;
            }
            else
            {
                SwipeUp = swipeDelta.y > 0;
                SwipeDown = !SwipeUp;
            }
        }
    }
}
