/*
 * Keeps a single Playerinfo alive across scene loads and loads the chosen character index from the
 * PlayerPrefs key "MyChar", storing 0 when the key is absent.
 */
using UnityEngine;


public class Playerinfo : MonoBehaviour
{
    public static Playerinfo PI;
    public int role;
    public GameObject[] allroles;

    private void OnEnable()
    {
        if (PI == null)
        {
            PI = this;
        }
        else
        {
            if (PI != this)
            {
                // The newly enabled instance replaces the older one.
                Destroy(PI.gameObject);
                PI = this;
            }
        }
        DontDestroyOnLoad(this.gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("MyChar"))
        {
            role = PlayerPrefs.GetInt("MyChar");
        }
        else
        {
            role = 0;
            PlayerPrefs.SetInt("MyChar", role);
        }

    }


}
