/*
 * Forwards any trigger entry moving at speed 4 or more to the parent Base as 10 damage. Base
 * ignores the damage unless this client owns it.
 */
using UnityEngine;

public class Baseplates : MonoBehaviour{

    private Baseplates BP;
    [SerializeField]private bool isBottom;
    void Start()
    {
        BP = GetComponent<Baseplates>();
    }

    void OnTriggerEnter (Collider other) {
        if (other.attachedRigidbody.velocity.magnitude >= 4)
        {
            Debug.Log("Base oof");
            BP.GetComponentInParent<Base>().TakeDamage(10);
        }

    }

}
