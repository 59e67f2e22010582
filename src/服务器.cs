/*
 * Runs a host-or-join flow on the legacy Unity Network API. Awake spawns a local object, finds the
 * menu widgets by canvas path and wires the create and connect buttons. Creating starts a server
 * on port 25565 for 15 connections, and joining connects to the typed IP on the same port. Either
 * success callback hides the menu, network-instantiates the player prefab at the spawn point and
 * sends buffered RPCs so every client learns that player's details and nickname, then broadcasts a
 * chat line. Update refreshes the player count and hides the join controls until a nickname is
 * typed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public class 服务器 : NetworkBehaviour {

    [HideInInspector]
    public InputField 玩家名字输入框;

    public GameObject 要加载的本地的东西001;

    public GameObject 玩家预物体;

    public 地图 创建地图;
    int 服务器人数;
    public string[] 用来储存每个玩家的名称;

    public NetworkView[] 玩家同步数据储存;
    public NetworkPlayer p;
    
 
	Transform 出生点001;
    
	InputField IP输入框;
	
    NetworkView _networkView;
	Text 当前人数;
	Text 聊天字体;
	
	Button 创建按钮;
	
	Button 连接按钮;
	
	RectTransform UI界面;

    void Awake()
    {
        Instantiate(要加载的本地的东西001, 要加载的本地的东西001.transform.position, 要加载的本地的东西001.transform.rotation);
        玩家名字输入框 = GameObject.Find("EasyTouchControlsCanvas(Clone)/界面/联机界面/昵称输入").GetComponent<InputField>();
        当前人数 = GameObject.Find("EasyTouchControlsCanvas(Clone)/当前人数").GetComponent<Text>();
        聊天字体 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/聊天面板/聊天字体/聊天字体1").GetComponent<Text>();
        
		UI界面 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/界面").GetComponent<RectTransform>();
		IP输入框 = GameObject.Find("EasyTouchControlsCanvas(Clone)/界面/联机界面/IP输入框").GetComponent<InputField>();
		创建按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/界面/联机界面/创建服务器按钮").GetComponent<Button>();
		连接按钮 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/界面/联机界面/连接服务器按钮").GetComponent<Button>();
		连接按钮.onClick.AddListener(连接服务器函数);
		创建按钮.onClick.AddListener(创建服务器函数);
		
		_networkView = GetComponent<NetworkView>();
		
		出生点001 = GameObject.Find ("出生点001").GetComponent<Transform>();
     
        
        ShowAd();
  
    }

	void Update () 
	{
		// The label shows the count read on the previous frame, because the count is refreshed on
		// the next line.
		当前人数.text = "您是房主\n当前人数:" +服务器人数;
        服务器人数 = Network.connections.Length;
		if (玩家名字输入框.text == string.Empty)
		{
			创建按钮.gameObject.SetActive(false);
			连接按钮.gameObject.SetActive(false);
			IP输入框.gameObject.SetActive(false);
		}else if (玩家名字输入框.text != string.Empty)
		{
			创建按钮.gameObject.SetActive(true);
			连接按钮.gameObject.SetActive(true);
			IP输入框.gameObject.SetActive(true);
		}

	}






    public void 创建服务器函数()
    {
		// The third argument turns on NAT punchthrough; the port must match the one used in
		// 连接服务器函数.
		Network.InitializeServer(15, 25565, true);
    }
	public void 连接服务器函数()
	{
		Network.Connect(IP输入框.text, 25565);
	}	
	void OnServerInitialized()
	{
		当前人数.gameObject.SetActive(true);
        

		Network.sendRate = 100;
        
      
		UI界面.Translate(0, 9999, 0);
		// The string form of Network.player is its numeric index, parsed here to serve as the
		// network group of the spawned player.
		int playerID = int.Parse(Network.player + "");
		var newPlayer = Network.Instantiate(玩家预物体, 出生点001.position, 出生点001.rotation, playerID) as GameObject;
		
		
		// AllBuffered keeps these two RPCs on the server so clients that connect later still
		// receive them for this player.
		newPlayer.GetComponent<NetworkView>().RPC("判断是否是别人的玩家", RPCMode.AllBuffered, Network.player);
        newPlayer.GetComponent<NetworkView>().RPC("玩家的昵称", RPCMode.AllBuffered, 玩家名字输入框.text);
		
		GetComponent<NetworkView>().RPC("ReciveMessage", RPCMode.All, 玩家名字输入框.text + "：创建房间成功,IP:" + Network.player.ipAddress+"快把IP告诉你的小伙伴吧！");
		print(Network.HavePublicAddress());
        ShowAd();


	}
	
	void OnConnectedToServer()
	{
		当前人数.gameObject.SetActive(false);
		

		Network.sendRate = 100;
		
	
        
		UI界面.Translate(0, 9999, 0);
        int playerID = int.Parse(Network.player + "");
        
		var newPlayer = Network.Instantiate(玩家预物体, 出生点001.position, 出生点001.rotation, playerID) as GameObject;
		
		
        newPlayer.GetComponent<NetworkView>().RPC("判断是否是别人的玩家", RPCMode.AllBuffered, Network.player);
        newPlayer.GetComponent<NetworkView>().RPC("玩家的昵称", RPCMode.AllBuffered, 玩家名字输入框.text);

        
        GetComponent<NetworkView>().RPC("ReciveMessage", RPCMode.All, 玩家名字输入框.text + "已加入游戏");
	
        // Only index 1 is filled, and only on a joining client; index 0 stays null.
        玩家同步数据储存 = new NetworkView[2];
        玩家同步数据储存[1] = newPlayer.GetComponent<NetworkView>();
        ShowAd();
    }
	void OnPlayerDisconnected(NetworkPlayer player)
	{
		// Removing the leaving player's buffered RPCs stops newcomers from replaying them, and
		// their network-instantiated objects are destroyed on every peer.
		Network.RemoveRPCs(player);
		Network.DestroyPlayerObjects(player);
        ShowAd();

    }
	
	[RPC]
	void ReciveMessage(string msg, NetworkMessageInfo info){
		
		聊天字体.text = msg;
	}
  


    public void ShowAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {

        }
    }




    void UNetVersion()
    {

    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {



        // Nothing is written, and false reports that no state changed.
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {





    }













}
