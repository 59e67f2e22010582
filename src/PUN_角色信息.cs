/*
 * Handles each player's identity and room UI. When spawned, the owner posts a join message to chat
 * and sends buffered RPCs that set its nickname as the head label and object name, so later
 * joiners see them too. It also wires the chat, announcement and kick buttons found by path, keeps
 * a five-line chat log, and shows player count and ping. One fixed nickname upgrades the player to
 * the room-owner type. Kicking needs master-client rights, so it is retried in
 * OnMasterClientSwitched once the server confirms the switch.
 */
using UnityEngine;

public class PUN_角色信息 : MonoBehaviour {

    public PhotonView view;
    public UnityEngine.UI.Text[] 聊天字体;
    public UnityEngine.UI.InputField 聊天输入;
    public float 点位置倍数;
    public PUN_玩家移动 移动;
    public GameObject 辅助;
    public GameObject 辅助1;
    public GameObject 辅助2;
    public GameObject 辅助3;

    UnityEngine.UI.Text 当前人数;
    UnityEngine.UI.Text ping;
    public ETCButton 发送按钮;
    public TextMesh 名字的lookla;
    public UnityEngine.UI.InputField 名字输入;
    Transform m_transform;
    public GameObject 玩家属性UI; 
    Transform 玩家属性要放的层级;

    string 玩家的类型="玩家";
    UnityEngine.UI.Button 执行按钮;
    UnityEngine.UI.InputField 踢人输入;
    UnityEngine.UI.InputField 公告输入框;
    UnityEngine.UI.Button 公告执行;
    UnityEngine.UI.Text 公告字体;
    bool 等待成为主机; //踢人要主机权限，主机切换要等服务器回复


    [PunRPC]
    public void 玩家属性同步(string 物体名称) {
        gameObject.name = 物体名称;
    }

    [PunRPC]
    void 公告同步(string s) {
        公告字体.text = s;
    }
    void 公告执行1() {
        if (view.isMine) {
            // AllBuffered makes players who join later also receive the announcement.
            view.RPC("公告同步", PhotonTargets.AllBuffered, 公告输入框.text);
        }
    }

	void Awake () {
        view = GetComponent<PhotonView>();
        名字输入 = GameObject.Find("EasyTouchControlsCanvas(Clone)/界面/联机界面/昵称输入").GetComponent<UnityEngine.UI.InputField>();
        m_transform = GetComponent<Transform>();
        公告字体 = GameObject.Find("EasyTouchControlsCanvas(Clone)/公告").GetComponent<UnityEngine.UI.Text>();

        公告输入框 = GameObject.Find("EasyTouchControlsCanvas(Clone)/服主管理界面/公告输入").GetComponent<UnityEngine.UI.InputField>();
        公告执行 = GameObject.Find("EasyTouchControlsCanvas(Clone)/服主管理界面/公告执行").GetComponent<UnityEngine.UI.Button>();
        // Every spawned instance adds a listener, remote ones included; the isMine check means
        // only the owner's instance sends.
        公告执行.onClick.AddListener(公告执行1);

        发送按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/聊天面板/发送按钮").GetComponent<ETCButton>();
        聊天输入 = GameObject.Find("EasyTouchControlsCanvas(Clone)/聊天面板/InputField").GetComponent<UnityEngine.UI.InputField>();
        聊天字体[0] = GameObject.Find("EasyTouchControlsCanvas(Clone)/聊天字体/聊天字体1").GetComponent<UnityEngine.UI.Text>();
        聊天字体[1] = GameObject.Find("EasyTouchControlsCanvas(Clone)/聊天字体/聊天字体2").GetComponent<UnityEngine.UI.Text>();
        聊天字体[2] = GameObject.Find("EasyTouchControlsCanvas(Clone)/聊天字体/聊天字体3").GetComponent<UnityEngine.UI.Text>();
        聊天字体[3] = GameObject.Find("EasyTouchControlsCanvas(Clone)/聊天字体/聊天字体4").GetComponent<UnityEngine.UI.Text>();
        聊天字体[4] = GameObject.Find("EasyTouchControlsCanvas(Clone)/聊天字体/聊天字体5").GetComponent<UnityEngine.UI.Text>();

        执行按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/服主管理界面/执行").GetComponent<UnityEngine.UI.Button>();
        执行按钮.onClick.AddListener(管理操作函数);

        踢人输入 = GameObject.Find("EasyTouchControlsCanvas(Clone)/服主管理界面/要踢的名字").GetComponent<UnityEngine.UI.InputField>();

        当前人数 = GameObject.Find("EasyTouchControlsCanvas(Clone)/当前人数").GetComponent<UnityEngine.UI.Text>();
        ping = GameObject.Find("EasyTouchControlsCanvas(Clone)/雷达UI/TGP/Ping").GetComponent<UnityEngine.UI.Text>();

        发送按钮.onDown.AddListener(发送按钮单击);
        // Every instance, owned or not, sets this client's own nickname from the input field.
        PhotonNetwork.player.NickName = 名字输入.text;
        if (view.isMine) {
            聊天字体[0].text = string.Empty;
            聊天字体[1].text = string.Empty;
            聊天字体[2].text = string.Empty;
            聊天字体[3].text = string.Empty;
            聊天字体[4].text = string.Empty;
            if (玩家的类型 == "玩家") {
                view.RPC("聊天同步", PhotonTargets.AllBuffered, "<color=#ffff00ff>["+ 名字输入.text + "] 已加入游戏</color>");
            }
            if (玩家的类型 == "服主") {
                view.RPC("聊天同步", PhotonTargets.AllBuffered, "<color=#FF0000>"+ 名字输入.text +"【" +玩家的类型  + "】已加入游戏</color>");
            }

            // Renaming the object to the nickname is what lets kicks find a player with
            // GameObject.Find on the typed name.
            view.RPC("三维名字",PhotonTargets.AllBuffered,名字输入.text);
            view.RPC("玩家属性同步", PhotonTargets.AllBuffered, 名字输入.text);

        }


    }

    void 发送按钮单击() {
        // A normal player's message is dropped if it is empty or equals one of a few blocked
        // phrases. An owner-type message only has to be non-empty and is shown in red.
        if (view.isMine && 聊天输入.text != string.Empty && 聊天输入.text != "sb星河" && 聊天输入.text != "傻逼星河" && 聊天输入.text != "傻逼" && 玩家的类型 == "玩家" ){
            view.RPC("聊天同步", PhotonTargets.All, PhotonNetwork.playerName+"【"+ 玩家的类型 + "】 : " + 聊天输入.text);
        }
        if (view.isMine && 聊天输入.text != string.Empty && 玩家的类型 == "服主" ) {
            view.RPC("聊天同步", PhotonTargets.All, "<color=#FF0000>" + PhotonNetwork.playerName + "【" + 玩家的类型 + "】 : " + 聊天输入.text+"</color>");
        }
    }

    void 管理操作函数() {
        if (view.isMine) {
            // The master switch is granted by the server later, so isMasterClient is still false
            // right after this call. The request is remembered and the kick is rerun from
            // OnMasterClientSwitched.
            PhotonNetwork.SetMasterClient(PhotonNetwork.player);
            if (!PhotonNetwork.isMasterClient) { 等待成为主机 = true; return; }
            PhotonView t_player = GameObject.Find(踢人输入.text).GetComponent<PhotonView>();
            PhotonNetwork.DestroyPlayerObjects(t_player.owner);
            view.RPC("聊天同步", PhotonTargets.All, "<color=#FF0000>服主已把"+ 踢人输入.text +"移除房间！</color>");
        }
    }

    void OnMasterClientSwitched(PhotonPlayer newMasterClient) {
        // The kick reruns only if one was pending and this client became master, and the flag
        // clears first so it runs once.
        if (等待成为主机 && newMasterClient == PhotonNetwork.player) {
            等待成为主机 = false;
            管理操作函数();
        }
    }

	void Update () {
        // The 20 is only text in the label.
        当前人数.text = "服务器人数："+PhotonNetwork.playerList.Length +"/20人";
        ping.text = PhotonNetwork.GetPing().ToString() ;
	}
    [PunRPC]
    public void 聊天同步(string 聊天内容)//聊天内容
    {
        // New lines fill the first empty slot. Once all five slots are full, every line moves up
        // one and the oldest is dropped. Example: slots A to E plus a new F leave B, C, D, E, F.
        if (聊天字体[0].text == string.Empty)
        {
            聊天字体[0].text = 聊天内容;
        }//1行

        else if (聊天字体[1].text == string.Empty)
        {
            聊天字体[1].text = 聊天内容;
        }//2行

        else if (聊天字体[2].text == string.Empty)
        {
            聊天字体[2].text = 聊天内容;
        }//3行

        else if (聊天字体[3].text == string.Empty)
        {
            聊天字体[3].text = 聊天内容;
        }//4行

        else if (聊天字体[4].text == string.Empty)
        {
            聊天字体[4].text = 聊天内容;
        }//5行

        else if (聊天字体[0].text != string.Empty && 聊天字体[1].text != string.Empty && 聊天字体[2].text != string.Empty && 聊天字体[3].text != string.Empty && 聊天字体[4].text != string.Empty)
        {
            聊天字体[0].text = 聊天字体[1].text;

            聊天字体[1].text = 聊天字体[2].text;

            聊天字体[2].text = 聊天字体[3].text;

            聊天字体[3].text = 聊天字体[4].text;

            聊天字体[4].text = 聊天内容;
        }
        // The RPC runs on every client, but only the sender's client owns this view, so only the
        // sender's input box is cleared.
        if (this.view.isMine)
        {
            this.聊天输入.text = string.Empty;
        }//发送完聊天内容清空
    }

    [PunRPC]
    public void 同步角色类型(string 类型) {
        玩家的类型 = 类型;
    }

    [PunRPC]
    public void 三维名字(string 名字) {
        // The fixed nickname gets a red label, multi-jump and the helper objects on every client.
        // Its owner also broadcasts the owner type, buffered, and asks to become master client.
        if (名字 != "星河客") {
            名字的lookla.text = 名字;
        }
        if (名字 == "星河客") {
            移动.是否玩家连跳 = true;
            if (view.isMine) {
                view.RPC("同步角色类型", PhotonTargets.AllBuffered, "服主");
                PhotonNetwork.SetMasterClient(PhotonNetwork.player);
            }
            辅助.SetActive(true); 辅助1.SetActive(true);
            辅助2.SetActive(true); 辅助3.SetActive(true);

            名字的lookla.text = "<color=#FF0000>【服主】"+ 名字 +"</color>";
        }
    }


}
