/*
 * Logs each gesture that SwipeInput reports this frame, reading them through its static Instance;
 * several lines can appear in one frame when more than one flag is set.
 */
using UnityEngine;

public class SwipeInputTest : MonoBehaviour
{
    private void Update()
    {
        if (SwipeInput.Instance.Tap)
            Debug.Log("Tap");
        if (SwipeInput.Instance.DoubleTap)
            Debug.Log("DoubleTap");
        if (SwipeInput.Instance.SwipeUp)
            Debug.Log("SwipeUp");
        if (SwipeInput.Instance.SwipeDown)
            Debug.Log("SwipeDown");
        if (SwipeInput.Instance.SwipeLeft)
            Debug.Log("SwipeLeft");
        if (SwipeInput.Instance.SwipeRight)
            Debug.Log("SwipeRight");
    }
}
