/*
 * Drives one stool's serve button through a customer's three stages. The first click takes the
 * order, the second hands over the player's drink, and the third collects the bill, pays and
 * removes the customer. Each successful stage records a patience grade in the next slot, and the
 * first two also restart the customer's timer at 25. AISpawn sets client1 and activates the
 * button.
 */
using UnityEngine;

public class ServeButtons : MonoBehaviour
{
    public GameObject client1;
    public GameObject gameM;

    public GameObject spawner;

    // Update is called once per frame
    void Update()
    {
        // The customer destroys itself once its timer drops below zero, so the button is hidden at
        // that point.
        if(client1.GetComponent<AI>().pissedTime < 0)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void Serve()
    {
        if(client1.GetComponent<AI>().ordered == false && client1.GetComponent<AI>().served == false)
        {
            client1.GetComponent<AI>().ordered = true;
            client1.GetComponent<AI>().bell.SetActive(false); //bell disappears
            client1.GetComponent<AI>().drinkImages[client1.GetComponent<AI>().drinksIndex].SetActive(true); //order image appears

            client1.GetComponent<AI>().SavePatience(0); //1st time serving
            client1.GetComponent<AI>().pissedTime = 25f;

        }
        else if (client1.GetComponent<AI>().ordered == true && client1.GetComponent<AI>().served == false)
        {
            // playerHasDrink is null after a reset and unchanged by a failed mix, so only a
            // correctly made drink of the ordered kind can match.
            if(client1.GetComponent<AI>().order == gameM.GetComponent<Manager>().playerHasDrink) //if glass matches order show bill
            {
                client1.GetComponent<AI>().canPay = true;
                client1.GetComponent<AI>().served = true;
                client1.GetComponent<AI>().drinkImages[client1.GetComponent<AI>().drinksIndex].SetActive(false); //order image disappears
                client1.GetComponent<AI>().bill.SetActive(true); //bill image appears

                client1.GetComponent<AI>().SavePatience(1); //2nd time serving
                client1.GetComponent<AI>().pissedTime = 25f;

            }
            else if(client1.GetComponent<AI>().order != gameM.GetComponent<Manager>().playerHasDrink) //if glass doesnt match order remove 5 counts from timer
            {
                // Example: 12 seconds left becomes 7; the drink is still thrown away by
                // ResetPlayer below.
                client1.GetComponent<AI>().pissedTime -= 5f; 
            }

            // Runs for both outcomes, so every hand-over attempt empties the player's hands.
            gameM.GetComponent<Manager>().ResetPlayer();


        }
        else if (client1.GetComponent<AI>().ordered == true && client1.GetComponent<AI>().served == true&& client1.GetComponent<AI>().canPay == true)
        {
            // Without a held bill, this click does nothing.
            if(gameM.GetComponent<Manager>().hasBill == true)
            {
                // Must run before AddMoney, which averages all three grade slots.
                client1.GetComponent<AI>().SavePatience(2); //3rd time serving
                gameM.GetComponent<Manager>().hasBill = false;
                gameM.GetComponent<Manager>().playerHasSomething = false;

                client1.GetComponent<AI>().AddMoney();
                
                // The bill is the player's first child, since PickBill placed it there.
                Destroy(gameM.GetComponent<Manager>().player.transform.GetChild(0).gameObject); //destroy bill basically
                                                                                 
                // Frees the stool so AISpawn can seat a new customer there.
                if (client1.GetComponent<AI>().stool == 1)
                {
                    spawner.GetComponent<AISpawn>().stool1taken = false;
                }
                else if (client1.GetComponent<AI>().stool == 2)
                {
                    spawner.GetComponent<AISpawn>().stool2taken = false;
                }
                else if (client1.GetComponent<AI>().stool == 3)
                {
                    spawner.GetComponent<AISpawn>().stool3taken = false;
                }
                else if (client1.GetComponent<AI>().stool == 4)
                {
                    spawner.GetComponent<AISpawn>().stool4taken = false;
                }
                else if (client1.GetComponent<AI>().stool == 5)
                {
                    spawner.GetComponent<AISpawn>().stool5taken = false;
                }

                Destroy(client1);

                this.gameObject.SetActive(false);
                

                
            }
        }

        


    }
}
