/*
 * Turns the target red for everyone when a "bullets"-tagged collider enters it, and reports the
 * hit to the parent powerunemain. The ifImhit flag stops later hits from counting until the flash
 * sequence, which the parent starts, finishes and resets the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class powerune : MonoBehaviour
{
    MeshRenderer MS;
    bool ifImhit;
    public PhotonView PV;
    public powerunemain PM;
    [SerializeField]
    int ID;
    // Start is called before the first frame update
    void Start()
    {
        MS = GetComponent<MeshRenderer>();
        PV = GetComponent<PhotonView>();
        PM = GetComponentInParent<powerunemain>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "bullets"&&ifImhit==false)
        {
            // AllBuffered keeps this RPC on the server, so players who join later also see the
            // target red.
            PV.RPC("Turnred", RpcTarget.AllBuffered);
            PM.UpdateScore();
            // Set after the RPC and the count, so further bullets on this client are ignored.
            ifImhit = true;
        }
    }


    [PunRPC]
    void TurnbacktoWhite()
    {
        MS.material.color = Color.white;
    }
    [PunRPC]
    public void Turnred()
    {
        MS.material.color = Color.red;
    }
    /// <summary>
    /// powerunemain.lightitup starts this by name. Six red/white pairs with a 0.2 s wait after each
    /// colour make 12 waits, about 2.4 s, and the target ends white.
    /// </summary>
    IEnumerator blingbling()
    {
        PV.RPC("Turnred",RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        // Re-arms the target so its next hit counts again.
        ifImhit = false;
        StopCoroutine("blingbling");
    }
}
