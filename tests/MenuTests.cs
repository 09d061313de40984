using Photon.Pun;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void ChosenRoleLandsInPlayerinfoAndPrefs()
    {
        Boot();
        Run("");
        Assert.Equal(0, PlayerPrefs.GetInt("MyChar", -1));
        Run("click role3");
        Assert.Equal(3, Playerinfo.PI.role);
        Assert.Equal(3, PlayerPrefs.GetInt("MyChar"));
        Assert.Same(Playerinfo.PI, Find<Playerinfo>("Playerinfo"));
    }

    [Fact]
    public void DroneLandsInArenaWithFullAmmo()
    {
        var me = Arena(2);
        Run("");
        Assert.Equal("500", me.AmmoText.text);
        Assert.True(me.GetComponent<Dronemove>().enabled);
        Assert.Equal(1, PhotonNetwork.CurrentRoom.PlayerCount);
    }
}
