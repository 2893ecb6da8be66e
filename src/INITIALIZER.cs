/*
 * Spawns a random number of item prefabs, each picked at random, at random points on the ground
 * around the origin. It parents coins and diamonds under their holders and counts them into the
 * shared Player_DATA targets, which the UI and the level-end check then read.
 */
using UnityEngine;

public class INITIALIZER : MonoBehaviour
{
    public Transform _coins_holder, _diamonds_holder;

    public GameObject[] _Objects;

    /// <summary>
    /// Start_Level overwrites this before every spawn.
    /// </summary>
    int item_cont = 4;

    public void Start_Level() 
    {
        // The level starts with 50 to 249 items; each coin spawned adds one to requ_Coins, which
        // Set_Start_Values has set to 0.
        item_cont = Random.Range(50, 250);
        init_items();
    }

	void Awake () 
    {
       
	}
	
	void Start () 
    {
	}

    void Update()
    {
    }

    void init_items() 
    {
        for (int i = 0; i < item_cont; i++)
        {
            Transform _holder = null;
            GameObject _item = _Objects[Random.Range(0, _Objects.Length)];

            // Prefabs are recognised by name. An item named neither COIN nor DIAMOND is spawned
            // with no parent and counts toward neither target.
            if (_item.name == "COIN")
            {
                Player_DATA.requ_Coins += 1;
                _holder = _coins_holder;
            }
            if (_item.name == "DIAMOND")
            {
                Player_DATA.requ_Diamonds += 1;
                _holder = _diamonds_holder;
            }

            // Integer Random.Range excludes its maximum, so x and z fall in -20..19 on the plane y
            // = 0.
            Vector3 _pos = new Vector3(Random.Range(-20, 20), 0, Random.Range(-20, 20));
            var new_item = Instantiate(_item, _pos, Quaternion.identity) as GameObject;

            new_item.transform.parent = _holder;
        }
    }

}
