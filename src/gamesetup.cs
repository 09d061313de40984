/*
 * Scene singleton holding spawn points, rails and the next team to assign, plus an action that
 * disconnects and returns to the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using UnityEngine.SceneManagement;

public class gamesetup : MonoBehaviour
{
    public static gamesetup GS;
    public int teamnum;
    public Transform[] SPP, otherSPP, rails;

    private void OnEnable()
    {
        // The first enabled instance stays; later ones do not replace it.
        if (GS == null)
        {
            GS = this;
        }
    }

    public void DC()
    {
        Debug.Log("Pressable");
        StartCoroutine(DisconnectLoad());
    }

    IEnumerator DisconnectLoad()
    {
        PhotonNetwork.Disconnect();
        // Waits frame by frame until the disconnect completes before loading the menu scene.
        while (PhotonNetwork.IsConnected)
        {
            yield return null;
        }
        SceneManager.LoadScene(MultiplayerSettings.multiplayerSetting.menuScene);
    }

    public void UTeam()
    {
        // Toggles between 1 and 2; any other value, such as 0, becomes 1.
        if (teamnum == 1)
        {
            teamnum = 2;
        }
        else
        {
            teamnum = 1;
        }
    }
    /// <summary>
    /// Returns the other team without changing teamnum.
    /// </summary>
    public int getteam()
    {
        if (teamnum == 1)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }
}
