/*
 * Counts the level down from 180 seconds in one-second steps and calls Manager.GameOver every
 * frame once the count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Timer : MonoBehaviour
{
    public float currCountdownValue;

    void Start()
    {
        // The coroutine sets 180 before its first yield, so Update never sees the default value of
        // 0.
        StartCoroutine(StartCountdown());
    }

    public IEnumerator StartCountdown(float countdownValue = 180f)
    {
        currCountdownValue = countdownValue;
        while (currCountdownValue > 0)
        {
            yield return new WaitForSeconds(1.0f);
            currCountdownValue--;
        }
    }

    void Update()
    {
        if(currCountdownValue <= 0)
        {
            GetComponent<Manager>().GameOver();
        }
    }
}
