using UnityEngine;
using TMPro;

public class ScoreManager : MonoBehaviour
{
    public static int score;
    public TMP_Text scoreText;
    public TMP_Text highscoreText;
    TimerManager timerManager;

    void Awake()
    {
        // The static score survives scene loads, so each new scene zeroes it.
        score = 0;
    }

    // Start is called before the first frame update
    void Start()
    {   
        timerManager = GetComponent<TimerManager>();
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = score + "";

        // Best score is saved only once time is up; a missing key reads as 0.
        if (PlayerPrefs.GetInt("Highscore") < score && timerManager.timesUp == true)
        {
            PlayerPrefs.SetInt("Highscore", score);
        }
    }
}
