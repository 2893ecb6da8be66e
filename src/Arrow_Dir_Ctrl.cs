/*
 * Places an arrow a fixed five units from the player toward a target point, one unit up, and turns
 * it to point along that direction.
 */
using UnityEngine;

public class Arrow_Dir_Ctrl : MonoBehaviour
{

    private Transform Player;

    private float distance = 5;
	// Use this for initialization
	void Start () {
        Player = GameObject.FindWithTag("Player").transform;
	}
	
	void Update () {
	
	}

    public void Update_Pos(Vector3 _target) 
    {
        Vector3 _pos = Player.position + (_target - Player.position).normalized * distance + Vector3.up;
        transform.position = _pos;

        Quaternion _rot = Quaternion.LookRotation(_target - Player.position);
        // The extra 90-degree turn about X is applied after the look rotation, so it acts in the
        // arrow's own frame.
        transform.rotation = _rot * Quaternion.Euler(90, 0, 0);

    }
}
