using UnityEngine;

public class bulletinfo : MonoBehaviour
{
    public int AD;
    void Awake()
    {
        AD = 10;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
