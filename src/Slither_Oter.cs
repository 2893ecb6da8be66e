/*
 * Drives a computer-controlled snake built the same way as the player's. The head moves forward
 * and eases toward a heading that is re-rolled at random every 0.2 seconds, while Body_Part
 * segments trail it in LateUpdate. Start builds the body and then calls Start_Level itself, which
 * rebuilds the body, sets the speed and starts the heading timer. No shown script calls this
 * class's Add_Part.
 */
using UnityEngine;
using System.Collections.Generic;

public class Slither_Oter : MonoBehaviour
{    
    bool Level_Started;
    float speed = 1;
    int Slither_Lenght = 10;
    public Transform Holder_parts;

    public GameObject Head;
    public GameObject fab_head, fab_Body;

    List<Transform> Parts = new List<Transform>();

    float part_distance = 0.56f;
    float flex = 3;

    /// <summary>
    /// Start and Start_Level overwrite this before the first move.
    /// </summary>
    float speed_move = 0.08f;


    Quaternion target_rot = Quaternion.identity;

    public void Start_Level() 
    {
        Level_Started = true;
        speed_move = 0.1f;
        Build_Slither(Slither_Lenght);

        // The first call comes after 0 seconds, then every 0.2 seconds. The call is by method
        // name, so any rename must keep this string in step.
        InvokeRepeating("Set_Random_direction_point", 0, 0.2f);
    }

    public void End_Level() 
    {
        Level_Started = false;
        speed_move = 0;
    }

    void Start()
    {

        speed_move = 0;
        Build_Slither(Slither_Lenght);

        Start_Level();
    }

    void Update()
    {
        Move_Head();
        Rot_To_Direction();
    }

    public void Move_Head()
    {
        // The step is not scaled by frame time, so the snake covers more ground at higher frame
        // rates.
        transform.Translate(transform.forward * speed_move,Space.World);
    }

    void Rot_To_Direction() 
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, target_rot, Time.deltaTime * 6);
    }

    void Set_Random_direction_point() 
    {
        // Integer Random.Range excludes 60, so each roll aims between -60 and +59 degrees from the
        // current yaw. Rot_To_Direction eases toward it at deltaTime × 6 per frame.
        target_rot = Quaternion.Euler(0,Random.Range(-60,60) + transform.eulerAngles.y ,0);
    }

    void Build_Slither(int _lenght) 
    {
        //destroy all childs
        for (int i = 0; i < Holder_parts.childCount; i++)
        {
            // Destroy is deferred until the end of the frame, so the child count holds steady
            // while the loop runs.
            Destroy(Holder_parts.GetChild(i).gameObject);
        }

        Parts = new List<Transform>();

        for (int i = 0; i < _lenght;i++)
        {
            // Segments are laid out along world +Z, 0.56 apart, starting one unit behind the
            // origin of the head.
            Vector3 _fab_pos = transform.position + Vector3.forward * (part_distance * i) - Vector3.forward;


            var body = Instantiate(fab_Body, _fab_pos, Quaternion.identity) as GameObject;
            body.transform.parent = Holder_parts;
            // The scale falls linearly with the index. With 10 parts it goes 1, 0.96, and so on
            // down to 0.64.
            float _scale_value = 1 - (float)i / _lenght * 0.4f;
            body.transform.localScale = new Vector3(_scale_value, _scale_value, 1);
            Parts.Add(body.transform);

            Body_Part part = body.AddComponent<Body_Part>();

            // The head leads the first segment, and each later segment follows its predecessor in
            // the list.
            if (Parts.Count == 1)
            {
                part.Prev_part = transform;
            }
            else 
            {
                part.Prev_part = Parts[Parts.Count - 2];
            }
            part.distance = part_distance;
            part.id = _lenght - part_distance;
            part._flex = flex * 1;

        }

    }


    public void Add_Part() 
    {
        // calcular la diferencia de vector con segmento anterior dividirlo * part_dis y ubicarlo ahi
        Transform _span_farvest = Parts[Parts.Count - 1];
        // Both the tail and the segment before it must exist, so the body needs two or more parts.
        Transform _span_prev = Parts[Parts.Count - 2];

        Vector3 _pos = _span_farvest.position + (_span_prev.position - _span_farvest.position).normalized * part_distance;
        Quaternion _rot = Quaternion.LookRotation(_span_farvest.position - _span_prev.position);

        var body = Instantiate(fab_Body, _pos, _rot) as GameObject;
        body.transform.parent = Holder_parts;

        Parts.Add(body.transform);

        Body_Part part = body.AddComponent<Body_Part>();
        // This links the new segment to the old tail, which keeps the follow chain unbroken.
        part.Prev_part = Parts[Parts.Count - 2];
        part.distance = part_distance;
        part.id = Parts.Count;
        part._flex = flex * 1;

    }

    void LateUpdate() 
    {
        Update_Bones();
    }


    void Update_Bones() 
    {
        // Segments are updated in list order, so each one reads its leader's position already
        // updated this frame.
        foreach (Transform body in Parts) 
        {
            body.GetComponent<Body_Part>().Set_Pos();
        }
    }
}
