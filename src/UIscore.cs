/*
 * Shows gold and the remaining time as mm:ss each frame, turns the timer red under one minute, and
 * writes the final score when GameOver asks for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIscore : MonoBehaviour
{
    public Text score;
    public Text timer;
    public Text finalScore;

    // Update is called once per frame
    void Update()
    {
        this.score.text = "Gold:" + GetComponent<Manager>().money.ToString();
        UpdateLevelTimer();

        if(GetComponent<Timer>().currCountdownValue < 60f)
        {
            timer.color = Color.red;
        }

    }
    public void UpdateLevelTimer()
    {

        int minutes = Mathf.FloorToInt(GetComponent<Timer>().currCountdownValue / 60f);
        int seconds = Mathf.RoundToInt(GetComponent<Timer>().currCountdownValue % 60);

        // Example: 119.6 gives 1 minute and 59.6 seconds, which rounds to 60 and becomes 02:00.
        if (seconds == 60)
        {
            seconds = 0;
            minutes++;
        }

        timer.text = minutes.ToString("00") + ":" + seconds.ToString("00");

    }

    public void FinalScore()
    {
        finalScore.text = GetComponent<Manager>().money.ToString();
    }
}
