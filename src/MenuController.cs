/*
 * Stores the chosen role on the Playerinfo singleton and in PlayerPrefs under "MyChar", only when
 * that singleton exists.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    public void OnSelectRole(int role)
    {
        if(Playerinfo.PI != null)
        {
            Playerinfo.PI.role = role;
            PlayerPrefs.SetInt("MyChar", role);
        }

    }
}
