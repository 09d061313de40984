using UnityEngine;
using Photon.Pun;

public class wheels : MonoBehaviour
{
    public Transform target1; 
    public Vector3 offset1;  

    // Start is called before the first frame update
    void Start()
    {
        offset1 = target1.position - transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = target1.position - offset1; 
    }
}
