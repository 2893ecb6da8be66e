/*
 * Keeps one body segment trailing the transform it follows: it eases its rotation toward that
 * leader, then snaps to a fixed distance behind it.
 */
using UnityEngine;

public class Body_Part : MonoBehaviour
{
    public Transform Prev_part;
    public float distance;
    public float id;
    public float _flex = 2;


	// Use this for initialization
	void Start () {
    }

    void LateUpdate() {
    }

    public void Set_Pos() 
    {
        Vector3 _vec = Prev_part.position - transform.position;
        
        Quaternion _target_or = Quaternion.LookRotation(_vec);

        transform.rotation = Quaternion.Lerp(transform.rotation, _target_or, Time.deltaTime * 20);

        // This uses the leader's forward axis, so with a distance of 0.56 the segment lands 0.56
        // units straight behind the leader.
        Vector3 _target_pos = Prev_part.position + Prev_part.forward.normalized * (-distance);

        transform.position = _target_pos;
    }
	
}
