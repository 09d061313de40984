/*
 * Counts target hits across clients. After five hits it gives one team's avatars double damage,
 * flashes all five targets and clears the bonus five seconds later. UpdateScore sends Updas to
 * every client, so each client's numhit rises, and Update checks the count every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class powerunemain : MonoBehaviour
{
    /// <summary>
    /// Update replaces this with every "Avatar"-tagged object it finds, so the length is not fixed
    /// at five, and DoubleADTimer later reads the same array.
    /// </summary>
    public GameObject[] doubleTeam = new GameObject[5];

    public GameObject a;
    public GameObject b;
    public GameObject c;
    public GameObject d;
    public GameObject e;
    [SerializeField]
    int numhit;
    int numonbackhit;
    bool fronback;
    PhotonView PV;

    // Start is called before the first frame update
    void Start()
    {
        numhit = 0;
        PV = GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.N))
        {
            // Pressing N forces the threshold, which triggers the bonus on this client.
            numhit = 5;
        }
        if (numhit >= 5)
        {
            Debug.Log("Nice");
            doubleTeam = GameObject.FindGameObjectsWithTag("Avatar");
            Debug.Log(doubleTeam.Length);
            for (int i =0; i<doubleTeam.Length; i++)
            {
                
                if (doubleTeam[i].GetComponent<AvatarCom>()!=null)
                {
                    // Team 1 gets the bonus when fronback is true, and team 2 when it is false,
                    // which is its default.
                    if (fronback&& doubleTeam[i].GetComponent<AvatarCom>().Team == 1)
                    {
                        doubleTeam[i].GetComponent<AvatarCom>().doubledamage = true;
                        Debug.Log(doubleTeam[i].GetComponent<AvatarCom>().Team);
                    }
                    else if (fronback == false && doubleTeam[i].GetComponent<AvatarCom>().Team == 2)
                    {
                        doubleTeam[i].GetComponent<AvatarCom>().doubledamage = true;
                        Debug.Log(doubleTeam[i].GetComponent<AvatarCom>().Team);
                    }
                }
            }
            lightitup();
            // Resetting to zero makes the bonus fire once per five hits instead of every frame.
            numhit = 0;
        }
        
    }
    public void UpdateScore()
    {
        if (PV.IsMine) PV.RPC("Updas", RpcTarget.All);
    }
    [PunRPC]
    public void Updas()
    {
        numhit += 1;
    }
    [PunRPC]
    public void lightitup()
    {
        
        // Starts each target's flash by name, and the flash is what re-arms that target's hit
        // flag.
        a.GetComponent<powerune>().StartCoroutine("blingbling");
        b.GetComponent<powerune>().StartCoroutine("blingbling");
        c.GetComponent<powerune>().StartCoroutine("blingbling");
        d.GetComponent<powerune>().StartCoroutine("blingbling");
        e.GetComponent<powerune>().StartCoroutine("blingbling");
        StartCoroutine("DoubleADTimer");
        
    }

    IEnumerator DoubleADTimer()
    {
        // After the five-second wait, clears doubledamage on the avatars found when the bonus
        // fired, and the null check skips any destroyed since.
        yield return new WaitForSeconds(5);
        for (int i = 0; i < doubleTeam.Length; i++)
        {
            if (doubleTeam[i] != null && doubleTeam[i].GetComponent<AvatarCom>() != null)
            {
                doubleTeam[i].GetComponent<AvatarCom>().doubledamage = false;
            }

        }
        Debug.Log("Ad revereted");
        StopCoroutine("DoubleADTimer");
    }
}
