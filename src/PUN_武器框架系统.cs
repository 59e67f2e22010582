/*
 * Shows one of four weapon slots on a networked player and tells every client which weapon is
 * held. On the owning client, the switch button sends a buffered RPC that advances 武器整数类型 on each
 * copy and zeroes 发送缓冲. The owner's next Update then broadcasts buffered RPCs that show the new
 * slot's model, hide the other three and publish that model's name in 当前武器名称. Only element 1 of
 * each model array is used.
 */
using UnityEngine;

public class PUN_武器框架系统 : MonoBehaviour
{
    public string 当前武器名称;   //当前拿的武器名字

    public GameObject[] 主武器模型;     //主武器模型

    public GameObject[] 副武器模型;     //副武器模型

    public GameObject[] 近身武器模型;       //近身武器模型

    public GameObject[] 投掷武器模型;       

    public 用来禁用其他玩家属性 禁用;

    public 武器综合控制 武器综合;

    /// <summary>
    /// Values 1..4 select a slot, and 当前武器类型整数 wraps 5 back to 1. Any other value makes 武器隐藏系统 send
    /// nothing.
    /// </summary>
    public byte 武器整数类型 = 1;   //用来判断同步是第几个武器  主武器-副武器-近身武器-投掷武器  1-2-3-4  

    public bool 是否同步武器类型整数 = true;



    private ETCButton 换枪下按钮;       //换枪下按钮

    /// <summary>
    /// Counts Update frames since the last switch. The batch goes out only on the frame it goes
    /// from 0 to 1, so the later frames (2, 3, ...) send nothing until it is zeroed again.
    /// </summary>
    private float 发送缓冲;     //用来不让RPC一直是同步 要不然会断网

    public PhotonView _networkView;     //PON同步用的PHOTONNETWORK




    private void Awake()
    {
        _networkView = GetComponent<PhotonView>();      //获取PHOTONNETWORK
        武器整数类型 = 1;
        // GameObject.Find returns null if this UI path is absent when Awake runs, and the
        // GetComponent call then throws.
        换枪下按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/换枪下按钮").GetComponent<ETCButton>();
        this.换枪下按钮.onDown.AddListener(this.点击换枪下);
    }

    void Update()
    {
        if (_networkView.isMine) this.武器隐藏系统();
    }
	




    //用来做武器框架的隐藏与显示
    private void 武器隐藏系统()
    {

        // Runs on the owner's copy only (see Update). It sends the batch once after its counter
        // resets.
        if (武器整数类型 == 1)
        {
            发送缓冲 += 1;
            if (发送缓冲 == 1)
            {
                _networkView.RPC("主武器同步隐藏", PhotonTargets.AllBuffered, true);
                _networkView.RPC("副武器同步隐藏", PhotonTargets.AllBuffered, false);
                _networkView.RPC("近身武器同步隐藏", PhotonTargets.AllBuffered, false);
                _networkView.RPC("投掷武器同步隐藏", PhotonTargets.AllBuffered, false);
                _networkView.RPC("同步武器名称",PhotonTargets.AllBuffered, 主武器模型[1].name);
            }
        }
        else if (武器整数类型 == 2)
        {
            发送缓冲 += 1;
            if (发送缓冲 == 1)
            {
				_networkView.RPC("主武器同步隐藏", PhotonTargets.AllBuffered, false);
				_networkView.RPC("副武器同步隐藏", PhotonTargets.AllBuffered, true);
				_networkView.RPC("近身武器同步隐藏", PhotonTargets.AllBuffered, false);
				_networkView.RPC("投掷武器同步隐藏", PhotonTargets.AllBuffered, false);
				_networkView.RPC("同步武器名称",PhotonTargets.AllBuffered, 副武器模型[1].name);
            }
        }
        else if (武器整数类型 == 3)
        {
            发送缓冲 += 1;
            if (发送缓冲 == 1)
            {
				_networkView.RPC("主武器同步隐藏", PhotonTargets.AllBuffered, false);
				_networkView.RPC("副武器同步隐藏", PhotonTargets.AllBuffered, false);
				_networkView.RPC("近身武器同步隐藏", PhotonTargets.AllBuffered, true);
				_networkView.RPC("投掷武器同步隐藏", PhotonTargets.AllBuffered, false);
				_networkView.RPC("同步武器名称",PhotonTargets.AllBuffered, 近身武器模型[1].name);
            }
        }
        else if (武器整数类型 == 4)
        {
            发送缓冲 += 1;
            if (发送缓冲 == 1)
            {
				_networkView.RPC("主武器同步隐藏", PhotonTargets.AllBuffered, false);
				_networkView.RPC("副武器同步隐藏", PhotonTargets.AllBuffered, false);
				_networkView.RPC("近身武器同步隐藏", PhotonTargets.AllBuffered, false);
				_networkView.RPC("投掷武器同步隐藏", PhotonTargets.AllBuffered, true);
				_networkView.RPC("同步武器名称",PhotonTargets.AllBuffered, 投掷武器模型[1].name);
            }
        }
    }



    //用过点击换枪下按钮-调用这个方法 

    private void 点击换枪下()
    {
        if (_networkView.isMine)
        {
            发送缓冲 = 0;
            // Because the RPC is buffered, clients that join later replay each increment in order
            // and reach the same slot.
            _networkView.RPC("当前武器类型整数",PhotonTargets.AllBuffered);
        }
    }
	
	
	
		//同步武器名称
    [PunRPC]
    private void 同步武器名称(string 武器名称)
    {
        当前武器名称 = 武器名称;
    }
		//同步隐藏主武器
    [PunRPC]
    private void 主武器同步隐藏(bool 是否隐藏)
    {
        主武器模型[1].SetActive(是否隐藏);

    }
		//同步隐藏副武器
    [PunRPC]
    private void 副武器同步隐藏(bool 是否隐藏)
    {
        副武器模型[1].SetActive(是否隐藏);

    }
		//同步隐藏近身武器
    [PunRPC]
    private void 近身武器同步隐藏(bool 是否隐藏)
    {
        近身武器模型[1].SetActive(是否隐藏);

    }
		//同步隐藏投掷武器
    [PunRPC]
    private void 投掷武器同步隐藏(bool 是否隐藏)
    {
        投掷武器模型[1].SetActive(是否隐藏);

    }
		//同步是第几个武器
    [PunRPC]
    private void 当前武器类型整数()
    {	
		发送缓冲 = 0;
        // Example: slot 4 becomes 5, which wraps to 1, so the cycle is 1, 2, 3, 4, 1.
        武器整数类型++;
        if (武器整数类型 >= 5)
        {
            武器整数类型 = 1;
        }

    }




}
