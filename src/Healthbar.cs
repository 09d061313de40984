/*
 * Tracks a health value, mirrors it onto a 0 to 100 slider each frame, and disconnects from Photon
 * once health drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class Healthbar : MonoBehaviour
{       
    
    public Text HPB;
    public Slider healthbar;
    public  int currentHealth;

    public AvatarSetup AS;

    private bool ded = false;

    // Start is called before the first frame update
    void Start()
    {
        AS = GetComponent<AvatarSetup>();

        currentHealth = 100;

    }

    // Update is called once per frame
    void Update()
    {
        if (healthbar != null)
        {
            healthbar.maxValue = 100;
            healthbar.value = currentHealth;

            // The test is strictly below zero: from 100, ten Space presses reach 0 and stay
            // connected, eleven reach -10 and disconnect.
            if (currentHealth < 0)
            {
                ded = true;
                PhotonNetwork.Disconnect();
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                currentHealth = currentHealth - 10;
            }


        }
    }

    /// <summary>
    /// Subtracts the given damage; the next Update shows it on the slider.
    /// </summary>
    public void Oof(int ad)
    {
        Debug.Log("oog");
        currentHealth = currentHealth - ad;
    }

}
