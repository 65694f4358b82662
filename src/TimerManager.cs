/*
 * Counts down from maxTime and shows the remainder as the timer bar's fill. At zero it sets
 * timesUp, hides the score box and player, and shows the times-up text. HelmetMovement and
 * ScoreManager read timeLeft and timesUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerManager : MonoBehaviour
{
    public Image timerBar;
    public float timeLeft;
    public float maxTime = 30f;

    public GameObject timesUpText;
    public GameObject player;
    public GameObject fieldGoalScoreBox;

    public bool timesUp;

    // Start is called before the first frame update
    void Start()
    {
        timesUpText.SetActive(false);
        timeLeft = maxTime;
        fieldGoalScoreBox.SetActive(true);

        timesUp = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            // The fill is the remaining fraction, so 15 of 30 seconds gives 0.5.
            timerBar.fillAmount = timeLeft / maxTime;
        }
        
        else if (timeLeft <= 0)
        {
            TimesUp();
        }
    }

    void TimesUp()
    {
        timesUp = true;

        fieldGoalScoreBox.SetActive(false);
        timesUpText.SetActive(true);
        player.SetActive(false);
    }
}
