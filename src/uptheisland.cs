/*
 * Lets character 4 press U inside the ramp zone to move straight to the tops transform. Every
 * collider with AvatarSetup is flagged as close while inside, and the flag is cleared on exit.
 */
using UnityEngine;

public class uptheisland : MonoBehaviour
{
    public Transform tops;
    public Transform bots;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<AvatarSetup>() == null)
        {
            return;
        }
        other.GetComponent<AvatarCom>().closenough(true);
        // Other classes get only the closeness flag.
        if (other.GetComponent<AvatarSetup>().getrole() == 4) 
        {
            {
                if (Input.GetKeyDown(KeyCode.U) == true)
                {
                    Debug.Log("You can you up nibba");
                    //Player moving to the top of the island.
                    // The position is set directly, so the avatar moves there in one step.
                    other.transform.position = tops.position;
                }
            }

        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<AvatarCom>() != null)
        other.GetComponent<AvatarCom>().closenough(false);
    }


}
