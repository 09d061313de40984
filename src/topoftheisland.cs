/*
 * Shows a large-bullet prompt to avatars not tagged bullets when they enter, adds 50 ammo
 * through stockAmmo on each U press while they are inside, and clears the prompt when they leave.
 */
using UnityEngine;

public class topoftheisland : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.tag != "bullets" && other.GetComponent<AvatarCom>() != null)
        {
            other.GetComponent<AvatarCom>().runicTimer.fontSize = 25;
            other.GetComponent<AvatarCom>().runicTimer.color = Color.black;
            other.GetComponent<AvatarCom>().runicTimer.text = "\n Press U to get large bullets.";
        }

    }
    void OnTriggerStay(Collider other)
    {
        // Unlike the enter and exit handlers, this one checks no tag.
        if (Input.GetKeyDown(KeyCode.U) && other.GetComponent<AvatarCom>() != null)
        {
            other.GetComponent<AvatarCom>().stockAmmo(50);
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag != "bullets" && other.GetComponent<AvatarCom>() != null)
        {
            other.GetComponent<AvatarCom>().runicTimer.text = "";
        }
    }
}
