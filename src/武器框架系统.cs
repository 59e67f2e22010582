/*
 * Cycles a networked player through four weapon slots and keeps each peer's shown weapon model and
 * weapon name in step. A tap on the swap button sends a buffered RPC that advances a counter on
 * all peers. Every frame, that counter is mapped to the enum, and the enum drives RPCs that
 * activate one slot's model and deactivate the other three. Only index 1 of each model array is
 * used, so each array needs at least two elements.
 */
using UnityEngine;
using UnityEngine.Events;

public class 武器框架系统 : MonoBehaviour
{
	/// <summary>
	/// Counter in the range 1..4, mapped to enum values 0..3 (1 gives 主武器).
	/// </summary>
	public byte 武器整数类型=1;
	public enum 武器类型 :  byte
	{
		主武器=0,
		副武器=1,
		近身武器=2,
		投掷武器=3,
	}
	public 武器框架系统.武器类型 武器类型枚举;
	public string 当前武器名称;
	public GameObject[] 主武器模型,副武器模型,近身武器模型,投掷武器模型;
	public Animator 人物动画;
	public 用来禁用其他玩家属性 禁用;
	public 武器综合控制 武器综合=null;
	public bool 是否同步武器类型整数=true;
	private ETCButton 换枪下按钮;
	private UnityEngine.NetworkView _networkView;
		void Awake()
		{
			武器整数类型=1;
			武器类型枚举=武器框架系统.武器类型.主武器;
			_networkView=GetComponent<NetworkView>();
			// The touch UI canvas clone must already exist when Awake runs, otherwise Find returns
			// null and GetComponent throws.
			换枪下按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/换枪下按钮").GetComponent<ETCButton>();
			换枪下按钮.onDown.AddListener(点击换枪下);
		}
		void Update()
		{
			// Runs every frame, so the visibility and name RPCs reach a late joiner on its next frame;
			// they are not buffered.
			武器隐藏系统();
			武器枚举类型();
		}
		void 武器隐藏系统()
	    {
			if(武器类型枚举==武器框架系统.武器类型.主武器)
			{
				// The RPC argument goes straight to SetActive, so true shows the selected slot's
				// model.
				_networkView.RPC("主武器同步隐藏", RPCMode.All, true);
				_networkView.RPC ("副武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("近身武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("投掷武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("同步武器名称", RPCMode.All, 主武器模型[1].name);
			}
	        else if(武器类型枚举==武器框架系统.武器类型.副武器)
			{
				_networkView.RPC("主武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("副武器同步隐藏", RPCMode.All, true);
				_networkView.RPC ("近身武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("投掷武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("同步武器名称", RPCMode.All, 副武器模型[1].name);
			}
	        else if(武器类型枚举==武器框架系统.武器类型.近身武器)
			{
				_networkView.RPC("主武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("副武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("近身武器同步隐藏", RPCMode.All, true);
				_networkView.RPC ("投掷武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("同步武器名称", RPCMode.All, 近身武器模型[1].name);
			}
	        else if(武器类型枚举==武器框架系统.武器类型.投掷武器)
			{
				_networkView.RPC("主武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("副武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("近身武器同步隐藏", RPCMode.All, false);
				_networkView.RPC ("投掷武器同步隐藏", RPCMode.All, true);
				_networkView.RPC ("同步武器名称", RPCMode.All, 投掷武器模型[1].name);
			}
		}
		void 点击换枪下()
		{
			if(是否同步武器类型整数 == true)
			{
				// AllBuffered replays every swap to peers that join later, so their counters reach
				// the same value.
				_networkView.RPC("当前武器类型整数", RPCMode.AllBuffered);
			}
		}
		[RPC]
		public void 同步动画第三人称持枪(string 动画名称,int 动画层数)
		{
			人物动画.Play(动画名称,动画层数);
		}
		[RPC]
		public void 同步武器名称(string 武器名称)
		{
			当前武器名称=武器名称;
		} 
		[RPC]
		public void 主武器同步隐藏(bool 是否隐藏)
		{
			主武器模型[1].SetActive (是否隐藏);
		}
		[RPC]
		public void 副武器同步隐藏(bool 是否隐藏)
		{
			副武器模型[1].SetActive (是否隐藏);
		}
		[RPC]
		public void 近身武器同步隐藏(bool 是否隐藏)
		{
			近身武器模型[1].SetActive (是否隐藏);
		}
		[RPC]
		public void 投掷武器同步隐藏(bool 是否隐藏)
		{
			投掷武器模型[1].SetActive (是否隐藏);
		}
	    [RPC]
		public void 当前武器类型整数()
		{
			
			// 武器综合 starts as null and must be assigned, or this RPC throws on every peer.
			武器综合.触发换弹=false;
			武器综合.触发特殊攻击=false;
			武器整数类型++;
			// At 4, the increment gives 5, which resets to 1, so four presses return to the
			// primary weapon.
			if(武器整数类型>=5)
			{
				武器整数类型=1;
			}
		}
	    void 武器枚举类型()
		{
			// Values outside 1..4 leave the enum unchanged.
			if(武器整数类型==1)
			{
				武器类型枚举=武器框架系统.武器类型.主武器;
			}
	        else if(武器整数类型==2)
	        {
				武器类型枚举=武器框架系统.武器类型.副武器;
	        }
	        else if(武器整数类型==3)
	        {
				武器类型枚举=武器框架系统.武器类型.近身武器;
	        }
	        else if(武器整数类型==4)
	        {
				武器类型枚举=武器框架系统.武器类型.投掷武器;
	        }
		}
}
