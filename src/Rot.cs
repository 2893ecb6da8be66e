/*
 * Sets an absolute yaw of Time.time × Speed degrees, spinning the object steadily.
 */
using UnityEngine;

public class Rot : MonoBehaviour
{

    public float Speed = 30;
	// Use this for initialization
    void Start()
    {
        
    }

	void Update ()
    {
        transform.rotation = Quaternion.Euler(0,Time.time * Speed,0);
	
	}
}
