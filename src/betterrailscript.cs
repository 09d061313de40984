/*
 * Moves the object along the iTween path named "s". A and D shift a target fraction between 0 and
 * 1, and the actual fraction eases toward it before the object is placed on the path.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Photon.Pun;

public class betterrailscript : MonoBehaviour {

    public float targetPercentage;
    public float percentage;
    public float speed;
    public float smoothSpeed = 1;

    void Update () {
        if (Input.GetKey(KeyCode.D)){targetPercentage += speed * Time.deltaTime;}
        if (Input.GetKey(KeyCode.A)){targetPercentage -= speed * Time.deltaTime;}
        percentage = Mathf.Lerp(percentage, targetPercentage, smoothSpeed * Time.deltaTime);
        // Clamping here stops a held key from pushing the target past either end of the path.
        targetPercentage = Mathf.Clamp01(targetPercentage);
        percentage = Mathf.Clamp01(percentage);
        iTween.PutOnPath(gameObject, iTweenPath.GetPath("s"), percentage);
    }

}
