/// <summary>
/// Static counters for collected and required coins and diamonds, plus lives, shared by every
/// script; Set_Start_Values resets them.
/// </summary>
public class Player_DATA
{
    public static int Coins;
    public static int Lives;
    public static int Diamonds;
    public static int requ_Coins;
    public static int requ_Diamonds;


    public static void Set_Start_Values() 
    {
        Coins = 0;
        Lives = 5;
        Diamonds = 0;
        requ_Coins = 0;
        requ_Diamonds = 0;

    }
}
