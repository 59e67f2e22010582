/*
 * Walks one login end to end: typing a name sets the status text, and the connect click saves the
 * name and moves the button and field to y 999. The next frame joins the 20-seat room, hides the
 * status and the ray, and spawns the player's own view at a fixed spot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PunGameTests : Game
{
    [Fact]
    public void ConnectJoinsTheRoomAndSpawnsOwnPlayer()
    {
        Application.LoadLevel("新年广场");
        var 连接 = GameObject.Find("Pun连接").GetComponent<Pun连接>();
        var name = Ui<InputField>("界面/联机界面/昵称输入");
        var button = Ui<Button>("界面/联机界面/连接服务器按钮");
        name.text = "小明";
        Host.Frame();
        Assert.Equal("已经成功输入名称，请点击连接服务器！", 连接.状态.text);

        button.onClick.Invoke();
        Assert.Equal("小明", PlayerPrefs.GetString("name"));
        Assert.Equal("已经开始向服务器发起登录请求，请稍等!", 连接.状态.text);
        Assert.Equal(999, button.transform.position.y, 3);
        Assert.Equal(999, name.transform.position.y, 3);

        Host.Frame();
        Assert.Equal("已经进入游戏大厅,正在加入游戏", 连接.状态.text);
        Assert.Equal(("屌长男的猥琐小房间", 20), (PhotonNetwork.room.name, PhotonNetwork.room.maxPlayers));
        Assert.Equal(9999, 连接.界面.transform.position.y);
        Assert.False(连接.状态.gameObject.activeSelf || 连接.当舞射线机的时候.enabled);
        var player = GameObject.Find("小明");
        Assert.Equal(new Vector3(-57.43f, -343.97f, 50.31f), player.transform.position);
        Assert.True(player.GetComponent<PhotonView>().isMine);

        // Reloading the scene checks that the name saved in PlayerPrefs refills the nickname
        // field.
        Application.LoadLevel("新年广场");
        Assert.Equal("小明", Ui<InputField>("界面/联机界面/昵称输入").text);
    }
}
