using UnityEngine;

public class spinbit : MonoBehaviour
{
    public float move = 15;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.right, move * Time.deltaTime);
    }
}
