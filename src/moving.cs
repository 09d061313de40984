/*
 * Pushes a Rigidbody with WASD forces along Camdirect's right and forward axes, so movement
 * follows the camera's view. Pressing space adds an upward force.
 */
using UnityEngine;

public class moving : MonoBehaviour
{
    public Rigidbody rb;
    public float muti;
    public Camera Camdirect;

    void FixedUpdate () {
        if(Input.GetKey("a")) {
            // Force scales with muti and the fixed time step.
            rb.AddForce(-Camdirect.transform.right * muti * Time.deltaTime);
        }
        if(Input.GetKey("d")) {
            rb.AddForce(Camdirect.transform.right * muti * Time.deltaTime);
        }
        if(Input.GetKey("w")) {
            rb.AddForce(Camdirect.transform.forward * muti * Time.deltaTime);
        }
        if(Input.GetKey("s")) {
            rb.AddForce(-Camdirect.transform.forward * muti * Time.deltaTime);
        }
    }

    void Update () {
        if(Input.GetKeyDown("space")){
            // A single 100-unit force in the default force mode, applied only in the frame space
            // is pressed.
            rb.AddForce(0f,100,0f);
        }
    }
}
