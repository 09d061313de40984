/*
 * Moves the locally owned drone avatar with WASD through its CharacterController, relative to its
 * own facing, while it is not marked dead. youdeadson sets the dead flag and DeathTimer clears it
 * after five seconds; no gravity, jumping or rotation is applied here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
 
public class Dronemove : MonoBehaviour
{


    #region Private Vars

    PhotonView PV;
    CharacterController CC;

    AvatarSetup AS;

    #endregion

    #region Public Vars

    public float movespeed = 1f;
    public  float jumpSpeed = 8.0F;
    public  float gravity = 30.0F;
    public float rotatespeed;

    public Transform deadlookat;

    private Vector3 moveDirection = Vector3.zero;

    private bool ded = false;


    #endregion

    #region Monobehaviour Callbacks

    // Start is called before the first frame update
    void Start()
    {
        //So we can access our custom controller and photon controller anywhere on this scipt
        PV = GetComponent<PhotonView>();
        CC = GetComponent<CharacterController>();
        AS = GetComponent<AvatarSetup>();

        // Role 0 only logs here; unlike the walking controller, no physics setting is changed.
        if (Playerinfo.PI.role == 0)
        {
            Debug.Log("Yo this dude doesn't need gravity");
    
        }
            
    }

    // Update is called once per frame
    void Update()
    {
      
        // Only the owning client drives the avatar, so remote copies are not moved by local input.
        if(PV.IsMine && ded == false)
        {
          
            
            if (ded == false && PV.IsMine)
            {
                {
                    // moveDirection is never changed in this class, so this Move covers zero
                    // distance.
                    CC.Move(moveDirection * Time.deltaTime);

                    // Each key makes a separate Move, so held keys add up: W plus D moves about
                    // 1.41 times movespeed per second diagonally.
                    if (Input.GetKey(KeyCode.W))
                    {
                        CC.Move(transform.forward * Time.deltaTime * movespeed);
                    }
                    //left
                    if (Input.GetKey(KeyCode.A))
                    {
                        CC.Move(-transform.right * Time.deltaTime * movespeed);
                    }
                    //backwards
                    if (Input.GetKey(KeyCode.S))
                    {
                        CC.Move(-transform.forward * Time.deltaTime * movespeed);
                    }
                    //right
                    if (Input.GetKey(KeyCode.D))
                    {
                        CC.Move(transform.right * Time.deltaTime * movespeed);
                    }
                }
            }
            else if(PV.IsMine)
            {
                transform.rotation = Quaternion.Euler(30, transform.eulerAngles.y, 0);
            }
            
        }
        
    }
    private void move()
    {
    }
#endregion

#region Public Methods

    /// <summary>
    /// While the flag is true, Update skips all input, freezing the drone.
    /// </summary>
    public void youdeadson(bool isdead)
    {
        ded = isdead;
    }


    /// <summary>
    /// Run as a coroutine; after five seconds it clears the dead flag so input works again.
    /// </summary>
    public IEnumerator DeathTimer()
    {
        Debug.Log("You're dead, just give it a moment");
        yield return new WaitForSeconds(5);
        ded = false;
        Debug.Log(ded);
    }

}
#endregion
