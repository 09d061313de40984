using Photon.Chat;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// A mono behaviour script that handles the clickable channel UI elements.
/// </summary>
public class ChannelSelector : MonoBehaviour, IPointerClickHandler
{

    public string Channel;

    public void SetChannel(string channel)
    {
        this.Channel = channel;
        this.GetComponentInChildren<Text>().text = this.Channel;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ChatGui chatGui = FindObjectOfType<ChatGui>();
        chatGui.ShowChannel(this.Channel);
    }
}
