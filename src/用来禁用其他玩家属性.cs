/*
 * Sets up a networked player copy as either this peer's own player or someone else's. The RPC
 * compares the given NetworkPlayer with this peer. On other players' copies it turns off movement,
 * view control, cameras, the audio listener and weapon syncing. On this peer's copy it turns on
 * weapon syncing. It also sets 每帧禁用, which Update reads every frame to put the weapon frame and
 * third-person model hierarchies on layers 9 and 10 for others, or 8 and 9 for this peer. Until
 * the RPC arrives, the inspector value of 每帧禁用 decides the layers.
 */
using UnityEngine;

public class 用来禁用其他玩家属性 : MonoBehaviour {

	玩家移动 玩家移动;
	滑动控制视角 玩家滑动区域滑动;
	每个玩家的信息 每个玩家的信息;

	public GameObject 第三人称模型;
	public GameObject 武器框架;
	public Camera 场景摄像机;
	public Camera 武器摄像机;
	public AudioListener 听力;
	public 第三人称武器 第三人称武器;
	public 角色系统 第三角色;
	public bool 每帧禁用;
	void Awake()
	{
		玩家移动 = GetComponent<玩家移动>();
		玩家滑动区域滑动 = GetComponent<滑动控制视角>();
		每个玩家的信息 = GetComponent<每个玩家的信息>();
	}
	void Update()
	{

		if (!每帧禁用)
		{

			// GetComponentsInChildren includes the root but skips inactive children. Because this
			// runs every frame, objects added later are also moved to the layer.
			foreach (Transform 武器 in 武器框架.GetComponentsInChildren<Transform>())
			{
				武器.gameObject.layer = 9;
			}

			foreach (Transform 模型 in 第三人称模型.GetComponentsInChildren<Transform>())
			{
				模型.gameObject.layer = 10;
			}

		}
		else if (每帧禁用)
		{
			foreach (Transform 武器 in 武器框架.GetComponentsInChildren<Transform>())
			{
				武器.gameObject.layer = 8;
			}

			foreach (Transform 模型 in 第三人称模型.GetComponentsInChildren<Transform>())
			{
				模型.gameObject.layer = 9;
			}

		}



	}

	[RPC]
	public void 判断是否是别人的玩家(NetworkPlayer player)
	{

		// Network.player identifies this peer, so only the copy whose owner matches keeps its
		// local input and cameras.
		if (Network.player != player)
		{
			每帧禁用 = false;
			玩家移动.enabled = false;
			玩家滑动区域滑动.enabled = false;
			场景摄像机.enabled = false;
			武器摄像机.enabled = false;
			听力.enabled = false;
			武器框架.GetComponent<武器框架系统>().是否同步武器类型整数 = false;
			武器框架.GetComponent<武器框架系统>().enabled = false;
			武器框架.GetComponent<武器综合控制>().是否同步播放动画 = false;
			第三人称武器.enabled = true;
		}
		else if (Network.player == player)
		{
			武器框架.GetComponent<武器框架系统>().是否同步武器类型整数 = true;
			每帧禁用 = true;
			武器框架.GetComponent<武器综合控制>().是否同步播放动画 = true;
			第三人称武器.enabled = false;
		}


	}
}
