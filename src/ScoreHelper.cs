/*
 * Sends the public Score to the local Photon player's score, and only when it has changed since
 * the last send.
 */
using Photon.Pun;
using Photon.Pun.UtilityScripts;
using UnityEngine;

public class ScoreHelper: MonoBehaviour
{
    public int Score = 0;
    private int _currentScore;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Set Photon Score
        if (PhotonNetwork.LocalPlayer != null && Score != _currentScore)
        {
            // The cache is updated first, so later frames with the same value make no network
            // call.
            _currentScore = Score;
            PhotonNetwork.LocalPlayer.SetScore(this.Score);
        }
    }
}
