// Stand-in for Photon's chat demo UI (ChatGui), which can't be had here; there is no chat server, so it
// only selects a channel and shows that channel's name in its Text.
using UnityEngine;
using UnityEngine.UI;

namespace Photon.Chat
{
    public class ChatGui : MonoBehaviour
    {
        public Text CurrentChannelText;
        public string selectedChannelName;

        public void ShowChannel(string channelName)
        {
            selectedChannelName = channelName;
            CurrentChannelText.text = channelName;
        }
    }
}
