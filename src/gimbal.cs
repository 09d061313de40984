/*
 * Each frame, places the object at the target's position plus a fixed world offset and turns it by
 * accumulated mouse yaw and pitch, with no limit on pitch.
 */
using UnityEngine;

public class gimbal : MonoBehaviour {

    public Transform target; 
    public float smoothsp = 0.8f; 
    public Vector3 offset; 
    public float speedH = 2.0f; 
    public float speedv = 2.0f; 
    private float yaw; 
    private float pitch; 

    // Update is called once per frame
    void Update() {
        transform.position = target.position + offset; 

        yaw += speedH * Input.GetAxis("Mouse X");
        pitch -= speedv * Input.GetAxis("Mouse Y"); 

        transform.eulerAngles = new Vector3(pitch, yaw, 0.0f); 
    }
}
