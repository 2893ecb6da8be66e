/*
 * Coordinates a level's start and end across the player snake, touch input, item spawner and UI.
 * The snake is found by the Player tag, and the other three are on this object.
 */
using UnityEngine;

public class Level_Ctrl : MonoBehaviour
{
    public Slither player_scr;
    public Touch_ctrl Touch_scr;
    public INITIALIZER Init_scr;
    public UI_Level_CTRL Ui_scr;
	// Use this for initialization
    void Awake() 
    {
        player_scr = GameObject.FindWithTag("Player").GetComponent<Slither>();
        Touch_scr = GetComponent<Touch_ctrl>();
        Init_scr = GetComponent<INITIALIZER>();
        Ui_scr = GetComponent<UI_Level_CTRL>();
    }

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    public void Start_Level_On_Btn() 
    {
        // The reset must run first because the spawner counts requ_Coins up from zero. The UI
        // starts last so it shows the fresh targets.
        Player_DATA.Set_Start_Values();

        Init_scr.Start_Level();
        player_scr.Start_Level();
        Touch_scr.Start_Level();
        Ui_scr.Start_Level();
    }

    public void End_Level() 
    {
        player_scr.End_Level();
        Touch_scr.End_Level();
        Ui_scr.End_Level();
    }

    public void Check_Targets() 
    {
        // The UI refreshes before the end check so the final count is displayed.
        Ui_scr.Update_UI();

        // The level ends once every coin spawned has been counted.
        if (Player_DATA.Coins == Player_DATA.requ_Coins)
        {
            End_Level();
        }
    }

}
