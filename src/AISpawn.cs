/*
 * Spawns customers onto five stools on a fixed schedule and wires each one to its serve button.
 * Every 13 seconds, after a 0.5 second delay, SpawnAI seats a random customer prefab on the
 * lowest-numbered free stool and marks that stool taken. It then hands the new customer to the
 * matching button in serveButtons and activates that button. Stool flags are cleared elsewhere: by
 * AI when a customer leaves angry and by ServeButtons after payment.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class AISpawn : MonoBehaviour
{
    public GameObject[] AI;

    /// <summary>
    /// When all five flags are true, a spawn tick spawns nothing.
    /// </summary>
    public bool stool1taken;
    public bool stool2taken;
    public bool stool3taken;
    public bool stool4taken;
    public bool stool5taken;

    /// <summary>
    /// Index i belongs to stool i + 1.
    /// </summary>
    public GameObject[] serveButtons;

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("SpawnAI", 0.5f, 13f);
    }

    void SpawnAI()
    {
        // Integer Range excludes 2, so this is 0 or 1, and the AI array needs at least two
        // prefabs.
        int Creature = Random.Range(0, 2);

        if (stool1taken == false)
        {
            serveButtons[0].GetComponent<ServeButtons>().client1 = Instantiate(AI[Creature], new Vector3(-2.57f, 1.83f), Quaternion.identity);
            stool1taken = true;
            serveButtons[0].SetActive(true);
            serveButtons[0].GetComponent<ServeButtons>().client1.GetComponent<AI>().stool = 1;

        }
        else if (stool2taken == false)
        {
            serveButtons[1].GetComponent<ServeButtons>().client1 = Instantiate(AI[Creature], new Vector3(-1.23f, 1.83f), Quaternion.identity);
            stool2taken = true;
            serveButtons[1].SetActive(true); 
            serveButtons[1].GetComponent<ServeButtons>().client1.GetComponent<AI>().stool = 2;

        }
        else if (stool3taken == false)
        {
            serveButtons[2].GetComponent<ServeButtons>().client1 = Instantiate(AI[Creature], new Vector3(0.13f, 1.83f), Quaternion.identity);
            stool3taken = true;
            serveButtons[2].SetActive(true);
            serveButtons[2].GetComponent<ServeButtons>().client1.GetComponent<AI>().stool = 3;

        }
        else if (stool4taken == false)
        {
            serveButtons[3].GetComponent<ServeButtons>().client1 = Instantiate(AI[Creature], new Vector3(1.45f, 1.83f), Quaternion.identity);
            stool4taken = true;
            serveButtons[3].SetActive(true);
            serveButtons[3].GetComponent<ServeButtons>().client1.GetComponent<AI>().stool = 4;
        }
        else if (stool5taken == false)
        {
            serveButtons[4].GetComponent<ServeButtons>().client1 = Instantiate(AI[Creature], new Vector3(2.79f, 1.83f), Quaternion.identity);
            stool5taken = true;
            serveButtons[4].SetActive(true);
            serveButtons[4].GetComponent<ServeButtons>().client1.GetComponent<AI>().stool = 5;
        }
    }
}
