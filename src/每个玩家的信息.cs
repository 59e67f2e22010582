/*
 * A per-player component that finds the chat and disconnect controls on the canvas, sends chat
 * lines and a leave notice to everyone through a legacy NetworkView RPC, and shows the nickname on
 * a 3D text above the player. Every player copy registers handlers on the same shared buttons, so
 * only the owner's copy acts on a press.
 */
using UnityEngine;
using UnityEngine.UI;



public class 每个玩家的信息 : MonoBehaviour {

    public string 名字;


	public TextMesh 玩家名称字体;



    public InputField 聊天输入框;
	Text 聊天字体1,当前人数;

	public Transform 联机ui界面;
	NetworkView unity同步;
	public ETCButton 发送按钮;
	 public Button 断开连接按钮;
	







	void Awake () 
	{
		unity同步 = GetComponent<NetworkView> ();
		联机ui界面 = GameObject.Find("EasyTouchControlsCanvas(Clone)/界面").GetComponent<Transform>();
        聊天输入框 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/聊天面板/InputField").GetComponent<InputField>();
        聊天字体1 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/聊天面板/聊天字体/聊天字体1").GetComponent<Text>();
		
		断开连接按钮 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/设置/断开连接").GetComponent<Button>();
		
		发送按钮 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/聊天面板/发送按钮").GetComponent<ETCButton>();
		发送按钮.onDown.AddListener (发送按钮单击);
		
		
		
	
	
		断开连接按钮.onClick.AddListener(断开连接函数);
	}
	
	
	// Update is called once per frame
	void Update () {
		
	
	}
	void 发送按钮单击()
	{
		// Without this check one press would send one message for each player copy in the scene.
		if (!unity同步.isMine) return;
		GetComponent<NetworkView>().RPC("ReciveMessageK", RPCMode.All,  GameObject.Find("服务器脚本").GetComponent<服务器>().玩家名字输入框.text +": "+ 聊天输入框.text);
		
	}
	

	void 断开连接函数()
	{
		if (!unity同步.isMine) return;
		GetComponent<NetworkView>().RPC("ReciveMessageK", RPCMode.All, GameObject.Find("服务器脚本").GetComponent<服务器>().玩家名字输入框.text + "退出游戏");
		// The leave notice goes out before Network.Disconnect so it still reaches the other
		// players.
		Network.Disconnect();
		Application.LoadLevel("沙漠灰");
	
		
	}
	void OnDisconnectedFromServer()
	{
		Application.LoadLevel("沙漠灰");

	}
	
	[RPC]
	public void 玩家的昵称(string 名字)
	{
		玩家名称字体.text = 名字;
		this.名字 = 名字;
	}
	[RPC]
	void ReciveMessageK(string msg, NetworkMessageInfo info){
		
		聊天字体1.text = msg;
	}
}
