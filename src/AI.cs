/*
 * Models one bar customer. It picks a random drink order on creation, drains a 25-second patience
 * timer each frame and shows that timer as a shrinking, recoloring bar. ServeButtons drives its
 * three service stages: it resets pissedTime, records a patience grade per stage through
 * SavePatience, and finally calls AddMoney to pay by the average grade. If the timer runs out
 * first, the customer takes 100 from money, frees its stool on the spawner and destroys itself.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;

public class AI : MonoBehaviour
{
    /// <summary>
    /// Order must match drinkImages, since drinksIndex indexes both.
    /// </summary>
    string[] drinks = { "cubalibre" , "daiquiri"};
    public int drinksIndex;
    public string order;
    /// <summary>
    /// Set by AISpawn to a value from 1 to 5; it decides which stool flag is cleared when this
    /// customer leaves.
    /// </summary>
    public int stool;

    public float pissedTime;

    public GameObject bell;

    public GameObject[] drinkImages;
    public GameObject bill;
    public GameObject GM;

    public GameObject patienceBar;
    /// <summary>
    /// Holds one grade per service stage, indexed 0 to 2 by ServeButtons; a slot stays 0 if its
    /// stage is never graded.
    /// </summary>
    public float[] patience;

    public bool canPay;
    public bool ordered;
    public bool served;

    /// <summary>
    /// Awake runs inside Instantiate, so order is already set when AISpawn gets the new object
    /// back.
    /// </summary>
    void Awake()
    {
        // Integer Range excludes the maximum, so this yields an index into drinks.
        drinksIndex = Random.Range(0, drinks.Length); 
        this.order = drinks[drinksIndex];

        GM = GameObject.Find("GM");
    }

    // Start is called before the first frame update
    void Start()
    {
        bell.SetActive(true);
        pissedTime = 25;
        patience = new float[3];
    }

    // Update is called once per frame
    void Update()
    {
        pissedTime -= Time.deltaTime;

        if(pissedTime < 0) //customer leaves in anger
        {
            GM.GetComponent<Manager>().money -= 100;
            if(stool == 1)
            {
                GameObject.Find("AI Spawner").GetComponent<AISpawn>().stool1taken = false;
            }
            else if (stool == 2)
            {
                GameObject.Find("AI Spawner").GetComponent<AISpawn>().stool2taken = false;
            }
            else if (stool == 3)
            {
                GameObject.Find("AI Spawner").GetComponent<AISpawn>().stool3taken = false;
            }
            else if (stool == 4)
            {
                GameObject.Find("AI Spawner").GetComponent<AISpawn>().stool4taken = false;
            }
            else if (stool == 5)
            {
                GameObject.Find("AI Spawner").GetComponent<AISpawn>().stool5taken = false;
            }
            Destroy(this.gameObject);                                       
        }

        //change patience bar size and color
        float x = (this.pissedTime * 0.2f) / 25; //0.2f is the patiencebar width and 25 is max value of pissedtimer
        patienceBar.transform.localScale = new Vector3(x, 0.2f, 2f);
        if (pissedTime > 15)
        {
            patienceBar.GetComponent<SpriteRenderer>().color = Color.green;
        }
        else if (pissedTime <= 15 && pissedTime > 5)
        {
            patienceBar.GetComponent<SpriteRenderer>().color = new Color(1f, 233f / 255f, 0f);
        }
        else if (pissedTime <= 5 && pissedTime > 0)
        {
            patienceBar.GetComponent<SpriteRenderer>().color = Color.red;
        }
    }

    /// <summary>
    /// Grades the remaining time as 3 above 15 seconds, 2 above 5 and 1 above 0; at 0 or below the
    /// slot is left unchanged.
    /// </summary>
    public void SavePatience(int index)
    {
        if (pissedTime > 15)
        {
            patience[index] = 3;
        }
        else if (pissedTime <= 15 && pissedTime > 5)
        {
            patience[index] = 2;
        }
        else if (pissedTime <= 5 && pissedTime > 0)
        {
            patience[index] = 1;
        }
    }

    public void AddMoney()
    {
        // Averages the three grades and rounds the result. For example, 3, 2, 1 average 2 and pay
        // 185, while 3, 3, 2 average 2.67, round to 3 and pay 220. An average that rounds to 0
        // pays nothing.
        float patienceScore = (patience[0] + patience[1] + patience[2]) / 3;
        

        if (Mathf.Round(patienceScore) == 3)
        {
            GameObject.Find("GM").GetComponent<Manager>().money += 220;
        }
        else if (Mathf.Round(patienceScore) == 2)
        {
            GameObject.Find("GM").GetComponent<Manager>().money += 185;
        }
        else if (Mathf.Round(patienceScore) == 1)
        {
            GameObject.Find("GM").GetComponent<Manager>().money += 150;
        }
    }

}
