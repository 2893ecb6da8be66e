/*
 * On any trigger contact, credits a diamond or a coin, grows the player's snake for a coin, asks
 * the level controller to check targets, then destroys the item.
 */
using UnityEngine;

public class Item_ctrl : MonoBehaviour
{
    public bool Is_Diamond;
    public bool Is_Coin;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (Is_Diamond) 
        {
            Player_DATA.Diamonds++;
        }
        if (Is_Coin) 
        {
            Player_DATA.Coins++;
            GameObject.FindWithTag("Player").GetComponent<Slither>().Add_Part();

        }

        GameObject.FindWithTag("Level_ctrl").GetComponent<Level_Ctrl>().Check_Targets();

        Destroy(gameObject);
    }
}
