/*
 * Moves a CharacterController with WASD relative to the object's facing, with jumping and gravity.
 */
using UnityEngine;

public class SImplemove : MonoBehaviour
{
    public float movespeed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    private CharacterController CC;
    private Vector3 moveDirection = Vector3.zero;

    void Start()
    {
        CC = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (CC.isGrounded)
        {
            // While grounded, the horizontal part of moveDirection stays zero; WASD motion comes
            // only from the separate Move calls below.
            moveDirection = new Vector3(0,0, 0);
            moveDirection *= movespeed;
            if (Input.GetButton("Jump")){
                moveDirection.y = jumpSpeed;
            }         
        }
        // Gravity builds up in moveDirection.y every frame until landing resets it. With gravity
        // 20, fall speed grows by 20 units per second.
        moveDirection.y -= gravity * Time.deltaTime;

        // Shift multiplies speed by 1.1 on press and divides by 1.1 on release, so 6 becomes 6.6
        // and then 6 again.
        if(Input.GetKeyDown(KeyCode.LeftShift)){
            movespeed *= 1.1f;
        }
        if(Input.GetKeyUp(KeyCode.LeftShift)){
            movespeed /= 1.1f;
        }
        CC.Move(moveDirection * Time.deltaTime);

        // Each key issues its own Move, so two keys held together move faster than one.
        if(Input.GetKey(KeyCode.W)){
            CC.Move(transform.forward * Time.deltaTime * movespeed);
        }
        if(Input.GetKey(KeyCode.A)){
             CC.Move(-transform.right * Time.deltaTime * movespeed);
        }
        if(Input.GetKey(KeyCode.S)){
             CC.Move(-transform.forward * Time.deltaTime * movespeed);
        }
        if(Input.GetKey(KeyCode.D)){
            CC.Move(transform.right * Time.deltaTime * movespeed);
        }
    }
}
