/*
 * While a level runs, this reads the held mouse button each frame and raycasts it onto layer 8 to
 * find a ground point. It steers the player's head toward that point and places the direction
 * arrow there. The arrow is shown on press and hidden on release or at level end.
 */
using UnityEngine;

public class Touch_ctrl : MonoBehaviour
{
    public GameObject Arrow;
    public Slither Head_ctrl;
    public Camera _cam;
    bool level_started;
    /// <summary>
    /// Only bit 8 is set, so the raycast hits colliders on layer 8 alone.
    /// </summary>
    int layerMask = 1 << 8;

    public void Start_Level() 
    {
        level_started = true;
    }

    public void End_Level() 
    {
        level_started = false;
        Arrow.SetActive(false);
    }

	void Update ()
    {
        if(level_started)
            Click();
	}

    void Click() 
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The press and release checks run before the hold check, so the arrow is visible on
            // the same frame it is first aimed.
            Arrow.SetActive(true);
        }

        if (Input.GetMouseButtonUp(0))
        {
            Arrow.SetActive(false);
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 _toch_pos = Scan();

            Head_ctrl.Set_direction_point(_toch_pos);

            Arrow.GetComponent<Arrow_Dir_Ctrl>().Update_Pos(_toch_pos);
        }
    }

    Vector3 Scan() 
    {
        Vector3 _pos = Vector3.zero;
        RaycastHit hit;

        Ray ray = _cam.ScreenPointToRay(Input.mousePosition);

        // On a miss within 100 units the point stays at the origin, so the head then turns toward
        // world (0, 0, 0).
        if (Physics.Raycast(ray, out hit, 100, layerMask))
        {
            _pos = hit.point;
        }

        // Flattening to y = 0 keeps the target on the ground plane whatever height the hit had.
        _pos.y = 0;
        
        return _pos;
    }

    void Start()
    {
    }
    
}
