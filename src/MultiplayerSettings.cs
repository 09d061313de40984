/*
 * Holds room and scene settings in a static instance that survives scene loads; the first instance
 * is kept and any later copy destroys its own game object.
 */
using UnityEngine;

public class MultiplayerSettings : MonoBehaviour
{
    public static MultiplayerSettings multiplayerSetting;

    public bool delayStart;

    public int maxPlayers;

    public int menuScene; 

    public int multiScene;



    void Awake()
    {
        if(MultiplayerSettings.multiplayerSetting == null)
        {
            MultiplayerSettings.multiplayerSetting = this;
        }
        else
        {
            if(MultiplayerSettings.multiplayerSetting != this)
            {
                Destroy(this.gameObject);
            }
        }

        DontDestroyOnLoad(this.gameObject);
    }
}
