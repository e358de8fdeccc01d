/*
 * Tracks what the player carries and builds drinks from it. Each Pick method works only with empty
 * hands: it sets playerHasSomething plus one item flag and spawns the item prefab as a child of
 * player. PutInMixer moves a held ingredient into inMixer. Once three ingredients are in and a
 * suitable glass is held, it replaces the glass with a filled one and names the drink in
 * playerHasDrink if the recipe matches. ServeButtons reads playerHasDrink and hasBill and calls
 * ResetPlayer; Timer calls GameOver, and the pause methods change the time scale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Manager : MonoBehaviour
{
    bool hasRum;
    bool hasSyrup;
    bool hasLime;
    bool hasCola;

    /// <summary>
    /// Set by PickBill; ServeButtons clears it when the bill is handed over.
    /// </summary>
    public bool hasBill;
    bool hasIce;
    public int money;
    
    string client1;
    string client2;
    string client3;
    string client4;
    string client5;


    bool hasEmptyCocktailGlass;
    bool hasEmptyTallGlass;

    /// <summary>
    /// Each recipe is three different ingredients, and the order they go into the mixer does not
    /// matter because matching compares distinct items.
    /// </summary>
    string[] daiquiriIngredients = { "rum", "syrup", "lime"};
    string[] cubalibreIngredients = { "rum", "lime", "cola"};

    /// <summary>
    /// Kept at three items or fewer by PutInMixer; MixerUI shows its count.
    /// </summary>
    public List<string> inMixer = new List<string>();
    /// <summary>
    /// ServeButtons compares this with the customer's order; Trash and ResetPlayer set it back to
    /// null.
    /// </summary>
    public string playerHasDrink;

    public bool playerHasSomething;
    public GameObject rum;
    public GameObject syrup;
    public GameObject lime;
    public GameObject cola;
    public GameObject tallGlass;
    public GameObject cocktailGlass;

    public GameObject tallGlassFilled;
    public GameObject cocktailGlassFilled;
    public GameObject bill;
    public GameObject tallGlassIce;


    public GameObject player;
    public GameObject endScreen;
    public GameObject pauseMenu;

    public UnityEngine.UI.Text win;

    bool gameEnded;

    public bool gamePaused;




    public void PicksRum()
    {
        if (playerHasSomething == false)
        {
            playerHasSomething = true;
            this.hasRum = true;
            Instantiate(this.rum, player.transform);
        }        
    }
    public void PicksSyrup()
    {
        if (playerHasSomething == false)
        {
            playerHasSomething = true;
            this.hasSyrup = true;
            Instantiate(this.syrup, player.transform);

        }
    }
    public void PicksLime()
    {
        if (playerHasSomething == false)
        {
            playerHasSomething = true;
            this.hasLime = true;
            Instantiate(this.lime, player.transform);

        }
    }
    public void PicksCola()
    {
        if (playerHasSomething == false)
        {
            playerHasSomething = true;
            this.hasCola = true;
            Instantiate(this.cola, player.transform);

        }
    }

    public void PickTallGlass()
    {
        if (playerHasSomething == false)
        {
            playerHasSomething = true;
            this.hasEmptyTallGlass = true;
            Instantiate(this.tallGlass, player.transform);
        }
        
    }

    public void PickCocktailGlass()
    {
        if (playerHasSomething == false)
        {
            playerHasSomething = true;
            this.hasEmptyCocktailGlass = true;
            Instantiate(this.cocktailGlass, player.transform);
        }
    }

    public void PickBill()
    {
        if(playerHasSomething == false)
        {
            playerHasSomething = true;
            hasBill = true;
            Instantiate(this.bill, player.transform);
        }
        
    }

    /// <summary>
    /// Only swaps a held empty tall glass for the iced version; hasEmptyTallGlass stays true, so
    /// the mixer still accepts the glass.
    /// </summary>
    public void PickIce()
    {
        if (playerHasSomething == true && hasEmptyTallGlass == true)
        {
            Destroy(player.transform.GetChild(0).gameObject);
            hasIce = true;

            Instantiate(this.tallGlassIce, player.transform);
        }
    }

    /// <summary>
    /// Destroys only the first child of player, which is where every Pick method places the held
    /// item, then clears every carry flag.
    /// </summary>
    public void Trash()
    {
        if (player.transform.childCount > 0)
        {
            Destroy(player.transform.GetChild(0).gameObject);
        }
        playerHasSomething = false;
        this.hasRum = false;
        this.hasSyrup = false;
        this.hasLime = false;
        this.hasCola = false;
        this.hasEmptyCocktailGlass = false;
        this.hasEmptyTallGlass = false;
        this.hasIce = false;
        this.hasBill = false;

        playerHasDrink = null;
    }

    /// <summary>
    /// Clears the same state as Trash; ServeButtons calls this after every drink hand-over,
    /// matching or not.
    /// </summary>
    public void ResetPlayer()
    {
        if (player.transform.childCount > 0)
        {
            Destroy(player.transform.GetChild(0).gameObject);
        }
        playerHasSomething = false;
        this.hasRum = false;
        this.hasSyrup = false;
        this.hasLime = false;
        this.hasCola = false;
        this.hasEmptyCocktailGlass = false;
        this.hasEmptyTallGlass = false;
        this.hasIce = false;
        this.hasBill = false;

        playerHasDrink = null;
    }

    public void PutInMixer()
    {

        // At most one ingredient is added per call, and only while fewer than three are in the
        // mixer.
        if (hasRum == true && inMixer.Count < 3)
        {
            inMixer.Add("rum");
            hasRum = false;
            Destroy(player.transform.GetChild(0).gameObject);
            playerHasSomething = false;
        }
        else if (hasSyrup == true && inMixer.Count < 3)
        {
            inMixer.Add("syrup");
            hasSyrup = false;
            Destroy(player.transform.GetChild(0).gameObject);
            playerHasSomething = false;
        }
        else if (hasLime == true && inMixer.Count < 3)
        {
            inMixer.Add("lime");
            hasLime = false;
            Destroy(player.transform.GetChild(0).gameObject);
            playerHasSomething = false;
        }
        else if (hasCola == true && inMixer.Count < 3)
        {
            inMixer.Add("cola");
            hasCola = false;
            Destroy(player.transform.GetChild(0).gameObject);
            playerHasSomething = false;
        }

        // The tall glass branch also needs ice; clearing inMixer inside it means the cocktail
        // branch below cannot also fire in the same call.
        if (inMixer.Count == 3 && hasEmptyTallGlass == true && hasIce == true)
        {
            Destroy(player.transform.GetChild(0).gameObject);

            // Counts the different mixer items found in the recipe, so rum, rum, lime scores 2.
            int cubalibreMatch = 0;
            foreach (string i in inMixer.Distinct())
            {
                foreach (string j in cubalibreIngredients)
                {
                    if (i == j)
                    {
                        cubalibreMatch += 1;
                    }
                }
            }

            // The filled glass is spawned even when this check fails, and playerHasDrink then
            // keeps its previous value.
            if (cubalibreMatch == 3)
            {
                playerHasDrink = "cubalibre";
            }

            inMixer.Clear();
            this.hasEmptyTallGlass = false;

            Instantiate(this.tallGlassFilled, player.transform);
        }

        if (inMixer.Count == 3 && hasEmptyCocktailGlass == true)
        {
            Destroy(player.transform.GetChild(0).gameObject);

            // Example: rum, lime, cola matches only rum and lime here, scoring 2, so no daiquiri
            // is named.
            int daiquiriMatch = 0;
            foreach (string i in inMixer.Distinct())
            {
                foreach (string j in daiquiriIngredients)
                {
                    if (i == j)
                    {
                        daiquiriMatch += 1;
                    }
                }
            }

            if (daiquiriMatch == 3)
            {
                playerHasDrink = "daiquiri";
            }

            inMixer.Clear();

            Instantiate(this.cocktailGlassFilled, player.transform);


        }
    }

    /// <summary>
    /// Timer calls this every frame once time runs out; gameEnded makes the end screen run only
    /// once.
    /// </summary>
    public void GameOver()
    {
        // GameObject.Find returns only active objects, so a second run after the deactivations
        // below would fail to find them.
        if(this.gameEnded == false)
        {
            GetComponent<UIscore>().FinalScore();

            // Thresholds: 2500 or more meets the extra goal, 2000 or more passes, and anything
            // lower fails.
            if(money >= 2500)
            {
                win.text = "Level completed! extra goal achieved";
            }
            else if(money >= 2000)
            {
                win.text = "Level completed!";
            }
            else if(money < 2000)
            {
                win.text = "Level failed!";
            }
            
            player.SetActive(false);
            GameObject.Find("AI Spawner").SetActive(false);
            GameObject.Find("InGame").SetActive(false);
            endScreen.SetActive(true);
            this.gameEnded = true;
        }
           
    }

    public void PausedGame()
    {
        if(this.gamePaused == false)
        {
            // Time scale 0 freezes everything driven by Time.deltaTime or scaled WaitForSeconds:
            // customer patience, player movement and the level countdown.
            Time.timeScale = 0f;
            pauseMenu.SetActive(true);
            this.gamePaused = true;

        }
    }

    public void ResumeGame()
    {
        if(this.gamePaused == true)
        {
            Time.timeScale = 1f;
            pauseMenu.SetActive(false);
            this.gamePaused = false;
        }
    }
}
