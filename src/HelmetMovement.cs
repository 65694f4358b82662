/*
 * Swings the player left and right along y -3.5 once the game has started, and speeds up the swing
 * when 15 seconds or less remain.
 */
using UnityEngine;

public class HelmetMovement : MonoBehaviour
{
    TimerManager timerManager;
    GameSceneManager gameSceneManager;
    Vector3 pos1 = new Vector3(-1.75f,-3.5f,0);
    Vector3 pos2 = new Vector3(1.75f,-3.5f,0);

    public float speed = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
        timerManager = GameObject.Find("SceneManagers").GetComponent<TimerManager>();
        gameSceneManager = GameObject.Find("SceneManagers").GetComponent<GameSceneManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameSceneManager.gameStarted == true)
        {
            // The sine is mapped from -1..1 to 0..1, so x runs between -1.75 and 1.75; at speed
            // 1.5 a full swing takes about 4.2 seconds, at 2 about 3.1.
            transform.position = Vector3.Lerp(
                pos1,
                pos2,
                (Mathf.Sin(speed * Time.time) + 1.0f) / 2.0f
            );

            if (timerManager.timeLeft <= 15f)
            {
                speed = 2f;
            }
        }
    }
}
