/*
 * Pulls the camera toward the player every LateUpdate by a step that grows with the cube of their
 * distance, so it closes in fast when far away and eases in when near.
 */
using UnityEngine;

public class Camera_Ctrl : MonoBehaviour
{
    public Transform target;
    public Transform Shaike;
    float shake_pow = 0.2f;
    // Use this for initialization
    void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
    }

    public void Start_Game() 
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        Update_pos();
    }

    public void Update_pos() 
    {
        Vector3 _pos = transform.position;
        Vector3 _target = target.position;

        float _distance = Vector3.Distance(_pos, _target);
        Vector3 _vec = (_pos - _target);
        // The step is the gap vector times d²/1000. At 10 units apart the camera moves 1 unit,
        // which is 10% of the gap.
        transform.Translate(-_vec * (_distance * _distance / 1000));
    }

    public void Shake(float _pow, float shake_times) 
    {
    }
    
}
