/*
 * Drives the player's snake. The head moves forward each frame and turns smoothly toward a target
 * rotation set from touch input, while a list of segments follows it in LateUpdate. Each segment
 * has a Body_Part that follows the segment before it, and the first follows the head. Start builds
 * an idle body, Start_Level rebuilds it and gives it speed, and each coin adds a segment at the
 * tail.
 */
using UnityEngine;
using System.Collections.Generic;

public class Slither : MonoBehaviour
{    
    bool Level_Started;
    float speed = 1;
    int Slither_Lenght = 10;
    public Transform Holder_parts;

    public Camera_Ctrl cam_scr;

    public GameObject Head;
    public GameObject fab_head, fab_Body, fab_Tale;

    List<Transform> Parts = new List<Transform>();

    float part_distance = 0.56f;
    float flex = 3;

    /// <summary>
    /// This is a distance per frame, not per second, because Move_Head does not scale it by
    /// Time.deltaTime. At 0 the head stays still.
    /// </summary>
    float speed_move = 0.1f;


    Quaternion target_rot = Quaternion.identity;

    public void Start_Level() 
    {
        Level_Started = true;
        speed_move = 0.15f;
        Build_Slither(Slither_Lenght);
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
    }

    void Update()
    {
        Move_Head();
        Rot_To_Direction();
    }

    public void Move_Head()
    {
        transform.Translate(transform.forward * speed_move,Space.World);
    }

    void Rot_To_Direction() 
    {
        // With t = deltaTime × 6, at 60 fps the head closes about a tenth of the remaining angle
        // each frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, target_rot, Time.deltaTime * 6);
    }

    public void Set_direction_point(Vector3 _toch_pos) 
    {
        // The touch point arrives flattened to y = 0. If the head is also at y = 0 the turn is
        // pure yaw; otherwise it also pitches.
        Vector3 _point = _toch_pos - transform.position;

        target_rot = Quaternion.LookRotation(_point);
    }

    void Build_Slither(int _lenght) 
    {
        //destroy all childs
        for (int i = 0; i < Holder_parts.childCount; i++)
        {
            Destroy(Holder_parts.GetChild(i).gameObject);
        }

        // Destroy takes effect at the end of the frame, so childCount stays fixed during the loop
        // and every old segment is removed.
        Parts = new List<Transform>();

        for (int i = 0; i < _lenght;i++)
        {
            // Segment i starts 0.56·i units along world +Z, minus one unit: i = 0 at -1 and i = 1
            // at -0.44. Set_Pos then pulls the segments behind the head.
            Vector3 _fab_pos = transform.position + Vector3.forward * (part_distance * i) - Vector3.forward;


            var body = Instantiate(fab_Body, _fab_pos, Quaternion.identity) as GameObject;
            body.transform.parent = Holder_parts;
            // Tapers the cross-section from 1 toward 0.6. With 10 parts the last one gets 1 − 0.9
            // × 0.4 = 0.64.
            float _scale_value = 1 - (float)i / _lenght * 0.4f;
            body.transform.localScale = new Vector3(_scale_value, _scale_value, 1);
            Parts.Add(body.transform);

            Body_Part part = body.AddComponent<Body_Part>();

            // The first segment follows the head, and each later one follows the segment added
            // just before it.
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
        // This needs at least two segments. The new one starts one spacing from the tail toward
        // the segment before it, facing away from that segment.
        Transform _span_prev = Parts[Parts.Count - 2];

        Vector3 _pos = _span_farvest.position + (_span_prev.position - _span_farvest.position).normalized * part_distance;
        Quaternion _rot = Quaternion.LookRotation(_span_farvest.position - _span_prev.position);

        var body = Instantiate(fab_Body, _pos, _rot) as GameObject;
        body.transform.parent = Holder_parts;

        Parts.Add(body.transform);

        Body_Part part = body.AddComponent<Body_Part>();
        // The new segment follows the former tail, so the chain grows without relinking.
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
        // List order makes each segment move after its leader within the same frame. Running in
        // LateUpdate puts this after the head's move in Update.
        foreach (Transform body in Parts) 
        {
            body.GetComponent<Body_Part>().Set_Pos();
        }
    }
}
