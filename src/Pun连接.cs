/*
 * Drives the Photon lobby screen: it finds the connect, chat and admin controls by fixed canvas
 * paths, shows the clock and polls the Photon client state every frame. Clicking connect saves the
 * nickname, calls ConnectUsingSettings and moves the connect controls away. Once the client
 * reaches the lobby, Update asks to join or create one fixed room for up to 20 players, and
 * OnJoinedRoom hides the menu and spawns the player prefab over the network. The nickname field
 * also decides whether the connect and admin controls show, and an ad plays at start, on connect
 * and on joining when one is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//加上这一行就能引用unity广告api
using UnityEngine.Advertisements;

public class Pun连接 : MonoBehaviour, IPunCallbacks {

	public  GameObject 赞助界面;
	public Text 状态, 时间;
	public GameObject 玩家预物体;
	public Camera 当舞射线机的时候;
	public InputField 名字输入;
	Button 连接按钮,聊天界面按钮,管理;
	/// <summary>
	/// Toggle counters for the chat and admin panels; each click steps them 0, 1, 0, and the value
	/// picks the panel's pivot.
	/// </summary>
	public byte 聊天界面byte;
	public byte 管理界面byte;
	RectTransform 聊天界面,管理界面;
	public GameObject 界面;
    public RectTransform 管理按钮;
	InputField 屌长的输入框;
	void IPunCallbacks.OnConnectedToMaster()
	{
	
		
	}

	void Awake()
	{
		// Every lookup uses a fixed path under the touch-controls canvas clone, so that canvas
		// must exist before Awake runs; a renamed object makes Find return null and the
		// GetComponent call throw.
		管理 = GameObject.Find("EasyTouchControlsCanvas(Clone)/管理").GetComponent<Button> ();
		管理.onClick.AddListener (管理面板);
		屌长的输入框 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/界面/联机界面/InputField").GetComponent<InputField> ();
		聊天界面按钮 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/聊天界面按钮").GetComponent<Button> ();
		聊天界面按钮.onClick.AddListener (聊天面板);
		
		聊天界面 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/聊天面板").GetComponent<RectTransform>();
       
		管理界面 = GameObject.Find("EasyTouchControlsCanvas(Clone)/服主管理界面").GetComponent<RectTransform>();
		名字输入 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/界面/联机界面/昵称输入").GetComponent<InputField>();
		连接按钮 = GameObject.Find ("EasyTouchControlsCanvas(Clone)/界面/联机界面/连接服务器按钮").GetComponent<Button>();
		连接按钮.onClick.AddListener(连接服务器函数);
		
		// Restores the nickname saved by the connect button; with nothing saved this gives an
		// empty string, which keeps the connect button hidden.
		名字输入.text = PlayerPrefs.GetString ("name");
		if (Advertisement.IsReady() ) {
			Advertisement.Show();	  
		}
	
	}
	/// <summary>
	/// Each click flips the chat panel between pivot y 10, which shifts it nine and a half heights
	/// below its anchored spot, and the centre pivot, which shows it in place.
	/// </summary>
	private void 聊天面板()
	{
		聊天界面byte ++;
		if (聊天界面byte >= 2) {
			聊天界面byte =0;
		}
		if (聊天界面byte == 0) {
			聊天界面.pivot = new Vector2 (0.5f, 10);
		}
		
		if (聊天界面byte == 1) {
			聊天界面.pivot = new Vector2 (0.5f, 0.5f);
		}
	}
	/// <summary>
	/// Same two-state toggle as the chat panel, applied to the admin panel.
	/// </summary>
	private void 管理面板()
	{
		管理界面byte ++;
		if (管理界面byte >= 2) {
			管理界面byte =0;
		}
		if (管理界面byte == 0) {
			管理界面.pivot = new Vector2 (0.5f, 10);
		}
		
		if (管理界面byte == 1) {
			管理界面.pivot = new Vector2 (0.5f, 0.5f);
		}
	}
	public void 连接服务器函数()
	{
		PlayerPrefs.SetString ("name", 名字输入.text);
		if (Advertisement.IsReady()) {
			Advertisement.Show();	  
		}
		Connect ();
		状态.text = "已经开始向服务器发起登录请求，请稍等!";
		// Moving the button and name field 999 units up takes them off the menu instead of
		// deactivating them; Update still sets the button's active state every frame.
		连接按钮.transform.Translate (0, 999, 0);
		名字输入.transform.Translate (0, 999, 0);
	}



	// Use this for initialization
	void Start () {
		
	}
	private void 时间显示(){
		
		System.DateTime now = System.DateTime.Now;
		
		// Pads hour and minute to two digits by hand: at 9:05 the first branch gives 09:05, at
		// 14:07 the third gives 14:07.
		if (now.Hour <=9&&now.Minute <=9) {
			
			时间.text = "0"+now.Hour+":0"+now.Minute;
		}else if (now.Hour <=9) {
			时间.text = "0"+now.Hour+":"+now.Minute;
		}else if (now.Minute <= 9) {
			
			时间.text = now.Hour+":0"+now.Minute;
		}else {
			时间.text = now.Hour+":"+now.Minute;
		}
	}
	
	// Update is called once per frame
	void Update () {
       
        时间显示 ();
		Debug.Log (PhotonNetwork.connectionStateDetailed);
		// This runs on every frame the client stays in JoinedLobby, so the request can be sent
		// more than once before the state changes; every player lands in the same fixed-name room.
		if (PhotonNetwork.connectionStateDetailed == ClientState.JoinedLobby) {
			print("表示已经连接成功了6666666");
			状态.text = "已经进入游戏大厅,正在加入游戏";
			PhotonNetwork.JoinOrCreateRoom ("屌长男的猥琐小房间",new RoomOptions() { maxPlayers = 20 } , null);
			
		}
		// A nickname typed while the client is still in PeerCreated means it is ready but not yet
		// connecting, so the prompt asks for the connect click.
		if (PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated &&名字输入.text!=string.Empty) {
			print("已经成功加入房间");
			状态.text = "已经成功输入名称，请点击连接服务器！";
		}
		if (PhotonNetwork.connectionStateDetailed == ClientState.Disconnecting) {
			状态.text = "连接丢失，请重新打开程序";
			状态.gameObject.SetActive(true);
		}




		// These checks run in order each frame: an empty name hides the connect button, a name
		// outside the reserved list shows it, and the first reserved name shows it only when the
		// second field holds the expected text, which also brings the admin button into view;
		// other reserved names match no branch and keep the previous frame's state.
		if (名字输入.text == string.Empty) {
            管理按钮.pivot = new Vector2(0.5f, 99);
            连接按钮.gameObject.SetActive (false);
            屌长的输入框.image.enabled = false;
		}
        if (名字输入.text != string.Empty && 名字输入.text != "屌长男" && 名字输入.text != "服主" && 名字输入.text != "服主" && 名字输入.text != "jalterix" && 名字输入.text != "屌男" && 名字输入.text != "长屌" && 名字输入.text != "巨根" && 名字输入.text != "长屌男" && 名字输入.text != "男屌长" && 名字输入.text != "【服主】屌长男" && 名字输入.text != "【服主】jalterix" && 名字输入.text != "服主屌长男")
        {
            管理按钮.pivot = new Vector2(0.5f, 99);
            连接按钮.gameObject.SetActive(true);
            屌长的输入框.image.enabled = false;
        }
        if (名字输入.text == "屌长男" && 屌长的输入框.text == "ADMIN_PASSWORD_PLACEHOLDER")
        {
            管理按钮.pivot = new Vector2(0.5f, 0.5f);
            连接按钮.gameObject.SetActive (true);
			屌长的输入框.image.enabled = true;
        }
        if (名字输入.text == "屌长男" && 屌长的输入框.text != "ADMIN_PASSWORD_PLACEHOLDER")
        {
            管理按钮.pivot = new Vector2(0.5f, 99);
            连接按钮.gameObject.SetActive (false);
			屌长的输入框.image.enabled = true;
		}

	}
    


	/// <summary>
	/// Photon keeps clients with different game-version strings apart, so every build that should
	/// meet must pass the same "2.2".
	/// </summary>
	public void Connect()
	{
		PhotonNetwork.ConnectUsingSettings("2.2");
		
		
	}
	/// <summary>
	/// The handlers from here on implement IPunCallbacks and take no action; only OnJoinedRoom has
	/// a body.
	/// </summary>
	private void OnConnectedToMaster()
	{
		
	}
	public void OnConnectedToPhoton()
	{
		
	}
	public void OnLeftRoom()
	{
		
	}
	public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
	{
		
	}
	public void OnPhotonCreateRoomFailed(object[] codeAndMsg)
	{
		
	}
	public void OnPhotonJoinRoomFailed(object[] codeAndMsg)
	{
		
	}
	public void OnCreatedRoom()
	{
		
	}
	public void OnJoinedLobby()
	{
		
	}
	public void OnLeftLobby()
	{
		
	}
	public void OnFailedToConnectToPhoton(DisconnectCause cause)
	{
		
	}
	public void OnConnectionFail(DisconnectCause cause)
	{
		
	}
	public void OnDisconnectedFromPhoton()
	{
		
	}
	public void OnPhotonInstantiate(PhotonMessageInfo info)
	{
		
	}
	public void OnReceivedRoomListUpdate()
	{
		
	}
	public void OnJoinedRoom()
	{
		// Moving the menu root 9999 units up hides it, and the menu camera is turned off before
		// the player is spawned.
		界面.transform.position = new Vector3 (0, 9999, 0);
		状态.gameObject.SetActive(false);
		当舞射线机的时候.enabled = false;
		// PhotonNetwork.Instantiate loads the prefab by name, so it must sit in a Resources
		// folder; it is created at a fixed point in group 0, and the other clients in the room
		// create their copies too.
		PhotonNetwork.Instantiate (玩家预物体.name,new Vector3(-57.43f,-343.97f,50.31f),Quaternion.identity,0);
		if (Advertisement.IsReady()) {
			Advertisement.Show();
		}
    }
	public void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		
	}
	public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
		
	}
	public void OnPhotonRandomJoinFailed(object[] codeAndMsg)
	{
		
	}
	public void OnPhotonMaxCccuReached()
	{
		
	}
	public void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
	{
		
	}
	public void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
	{
		
	}
	public void OnUpdatedFriendList()
	{
		
	}
	public void OnCustomAuthenticationFailed(string debugMessage)
	{
		
	}
	public void OnCustomAuthenticationResponse(Dictionary<string, object> data)
	{
		
	}
	public void OnWebRpcResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		
	}
	public void OnOwnershipRequest(object[] viewAndPlayer)
	{
		
	}
	public void OnLobbyStatisticsUpdate()
	{
		
	}
	public void OnPhotonPlayerActivityChanged(PhotonPlayer otherPlayer)
	{
		
	}
	public void OnOwnershipTransfered(object[] viewAndPlayers)
	{
		
	}
	/// <summary>
	/// Show and hide the sponsor panel.
	/// </summary>
	public void 进入二维码()
	{
		赞助界面.SetActive (true);
	}
	public void 关闭二维码()
	{
		赞助界面.SetActive (false);
	}
}
