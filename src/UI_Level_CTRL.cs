/*
 * Shows coins and diamonds as collected over required, plus the life count, from Player_DATA. The
 * start button is shown only between levels.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_Level_CTRL : MonoBehaviour
{
    public Text Counter_txt, Lives_txt, Diamonds_txt;
    public Button Btn_Start;
    // Use this for initialization
    void Start ()
    {
        Update_UI();
        Btn_Start.gameObject.SetActive(true);
    }
    
    // Update is called once per frame
    void Update ()
    {
	
	}

    public void Start_Level() 
    {
        // Hiding the button during play stops a second press from resetting the data and spawning
        // another batch of items.
        Btn_Start.gameObject.SetActive(false);

        Update_UI();
    }

    public void End_Level() 
    {
        Btn_Start.gameObject.SetActive(true);
    }

    public void Update_UI() 
    {
        // For example, 3 coins collected out of 120 spawned reads "3/120".
        Counter_txt.text = Player_DATA.Coins +"/" +Player_DATA.requ_Coins;
        Lives_txt.text = Player_DATA.Lives + "";
        Diamonds_txt.text = Player_DATA.Diamonds + "/" + Player_DATA.requ_Diamonds;
    }
}
