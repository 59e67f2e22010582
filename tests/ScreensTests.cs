/*
 * Checks the instructions scene: A and B show only while the scrollbar sits near the bottom (0.05,
 * not 0.5). Quit sets Host.quit, and enter loads 新年广场 with its Pun连接 object.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreensTests : Game
{
    [Fact]
    public void Instructions_ShowNearBottom_EnterAndQuit()
    {
        Host.platform = RuntimePlatform.WindowsPlayer;
        Application.LoadLevel("说明界面");
        GameObject a = GameObject.Find("A"), b = GameObject.Find("B");
        var scroll = GameObject.Find("C").GetComponent<ScrollRect>().verticalScrollbar;
        scroll.value = 0.05f;
        Host.Frame();
        Assert.True(a.activeSelf && b.activeSelf);
        scroll.value = 0.5f;
        Host.Frame();
        Assert.False(a.activeSelf || b.activeSelf);

        GameObject.Find("退出游戏").GetComponent<Button>().onClick.Invoke();
        Assert.True(Host.quit);
        GameObject.Find("进入游戏").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("新年广场", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Pun连接"));
    }
}
