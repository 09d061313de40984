/*
 * Orbits this object around torot's position at speed degrees per second. rotax picks the world
 * axis: 0 forward, 1 right, 2 down; any other value leaves the object still.
 */
using UnityEngine;

public class rotatearound : MonoBehaviour
{
    public GameObject torot;
    public float speed;
    [Range(0,2)]public int rotax;
    void Start(){
    }

    void Update(){
        if(rotax == 0){
            transform.RotateAround(torot.transform.position, Vector3.forward, speed * Time.deltaTime);
        }
        else if(rotax == 1){
            transform.RotateAround(torot.transform.position,Vector3.right,  speed * Time.deltaTime);
        }
        else if(rotax == 2){
            transform.RotateAround(torot.transform.position,Vector3.down,  speed * Time.deltaTime);
        }
    }
}
