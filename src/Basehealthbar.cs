using UnityEngine;
using Photon.Pun;
public class Basehealthbar : MonoBehaviour
{
    public Base Besa;
    private int timescalled;
    private PhotonView pv;
    // Start is called before the first frame update
    void Start()
    {
        timescalled = 0;
        pv = GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Besa.basehealth < 1500 && timescalled == 0 || Besa.basehealth < 1000 && timescalled == 1 || Besa.basehealth < 500 && timescalled == 2 || Besa.basehealth < 0 && timescalled == 3) {
            DecreaseHealthbar();
            timescalled++;
        }       
    }
    [PunRPC]
    private void DecreaseHealthbar() {
        transform.localScale -= new Vector3(0f, 0f, 0.5f);
    }
}
