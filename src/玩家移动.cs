/*
 * Moves the local character controller from the on-screen joystick, the jump button, WASD and
 * Space, and broadcasts animation choices to every peer through NetworkView RPCs. Update reads
 * input, picks the animation and lower-body facing, and stores four direction flags. FixedUpdate
 * turns those flags into the velocity 向量三 (x forward/back, z left/right, y vertical) with
 * acceleration, clamping, damping and gravity, then moves the controller. The flags are the state
 * handed from Update to FixedUpdate. 是否禁止玩家移动 stops acceleration, run animations and leg facing,
 * but not jumping, gravity or damping.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

public class 玩家移动 : MonoBehaviour {

	public bool 是否禁止玩家移动;
    public CharacterController 玩家胶囊体;

	public Animator 人物动画;
	public Transform 人物下半身;

	public float 玩家行走速度;
	public float 玩家加速度;
	public float 玩家减速度;
	public float 重力;
	public  float 跳跃高度;

	Vector3 向量三;
	Vector3 暂时的向量三;
	Vector3 暂时的向量三_1;

	public 武器框架系统 武器框架;
	NetworkView unity同步;

	ETCJoystick 玩家摇杆;
	ETCButton 玩家跳跃键;

	NetworkView _networkView;

	bool 全局布尔前, 全局布尔后, 全局布尔左, 全局布尔右;
	void Awake()
    {
		_networkView = GetComponent<NetworkView>();
        玩家摇杆 = GameObject.Find("EasyTouchControlsCanvas(Clone)/玩家移动摇杆").GetComponent<ETCJoystick>();
		玩家跳跃键 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/跳跃按钮").GetComponent<ETCButton>();
		unity同步 = GetComponent<NetworkView>();
		// Broadcasts layer weights 0, 1 and 1, so the base animator layer is off and the upper and
		// lower layers get full weight.
		GetComponent<NetworkView>().RPC("玩家身体部位动画区分函数", RPCMode.All, 0, 1, 1);

	}
	void Update()
	{
		if (玩家跳跃键.isOn && 玩家胶囊体.isGrounded)
		{

			向量三.y = 跳跃高度;
		}


		if (!玩家胶囊体.isGrounded)
		{

			// While airborne, the jump animation on layer 2 is broadcast again every frame.
			unity同步.RPC("同步动画", RPCMode.All, "女_跳跃", 2);

		}

		bool 布尔前 = false, 布尔后 = false, 布尔左 = false, 布尔右 = false;
		// A pure direction needs the other axis strictly between -0.5 and 0.5. Joystick (0.3, 0.9)
		// sets only forward.
		if (玩家摇杆.axisY.axisValue > 0 && 玩家摇杆.axisX.axisValue < 0.5f && 玩家摇杆.axisX.axisValue > -0.5f)
        {

			布尔前 = true;
			if (玩家胶囊体.isGrounded && !是否禁止玩家移动)
			{
				unity同步.RPC("同步动画", RPCMode.All, "女_跑步_前", 2);
				if (!是否禁止玩家移动) 人物下半身.localEulerAngles = new Vector3(-90, 90, 0);
			}
		}

		if (玩家摇杆.axisY.axisValue < 0 && 玩家摇杆.axisX.axisValue < 0.5f && 玩家摇杆.axisX.axisValue > -0.5f)
        {

			布尔后 = true;
			if (玩家胶囊体.isGrounded && !是否禁止玩家移动)
			{
				unity同步.RPC("同步动画", RPCMode.All, "女_跑步_后", 2);
				if (!是否禁止玩家移动)人物下半身.localEulerAngles = new Vector3(-90, 90, 0);
			}
		}

		if (玩家摇杆.axisX.axisValue > 0 && 玩家摇杆.axisY.axisValue < 0.5f && 玩家摇杆.axisY.axisValue > -0.5f)
		{
			
			布尔右 = true;
			if (玩家胶囊体.isGrounded && !是否禁止玩家移动)
			{
				unity同步.RPC("同步动画", RPCMode.All, "女_跑步_右", 2);
				if (!是否禁止玩家移动)人物下半身.localEulerAngles = new Vector3(-90, 90, 0);
			}

		}

		if (玩家摇杆.axisX.axisValue < 0 && 玩家摇杆.axisY.axisValue < 0.5f && 玩家摇杆.axisY.axisValue > -0.5f)
        {
			
			
			布尔左 = true;
			if (玩家胶囊体.isGrounded && !是否禁止玩家移动)
			{
				unity同步.RPC("同步动画", RPCMode.All, "女_跑步_左", 2);
                if (!是否禁止玩家移动) 人物下半身.localEulerAngles = new Vector3(-90, 90, 0);
			}
		}

		// Diagonals need |Y| strictly between 0.5 and 0.815 with X nonzero. Example: (0.7, 0.7)
		// fails the straight tests because the off-axis value is not below 0.5, so it lands here
		// and sets forward and right. The leg facing is set here even when airborne.
		if (玩家摇杆.axisY.axisValue < 0.815f && 玩家摇杆.axisY.axisValue > 0.5f && 玩家摇杆.axisX.axisValue > 0)
        {
			
			布尔前= true;
			布尔右 = true;

			if (玩家胶囊体.isGrounded && !是否禁止玩家移动)
            {
                unity同步.RPC("同步动画", RPCMode.All, "女_跑步_前", 2);
            }
		    if (!是否禁止玩家移动) 人物下半身.localEulerAngles = new Vector3(-90, 50, 90);
		}

		if (玩家摇杆.axisY.axisValue < 0.815f && 玩家摇杆.axisY.axisValue > 0.5f && 玩家摇杆.axisX.axisValue < 0)
        {
			

			布尔前 = true;
			布尔左 = true;
			if (玩家胶囊体.isGrounded && !是否禁止玩家移动)
			{
				unity同步.RPC("同步动画", RPCMode.All, "女_跑步_前", 2);
			}
			if (!是否禁止玩家移动) 人物下半身.localEulerAngles = new Vector3(-90, 50, 0);
		}

		if (玩家摇杆.axisY.axisValue > -0.815f && 玩家摇杆.axisY.axisValue < -0.5f && 玩家摇杆.axisX.axisValue > 0)
        {
			
			布尔后 = true;
			布尔右 = true;
			if (玩家胶囊体.isGrounded && !是否禁止玩家移动)
			{
				unity同步.RPC("同步动画", RPCMode.All, "女_跑步_后", 2);
			}
			if (!是否禁止玩家移动) 人物下半身.localEulerAngles = new Vector3(-90, 50, 0);
		}

		if (玩家摇杆.axisY.axisValue > -0.815f && 玩家摇杆.axisY.axisValue <- 0.5f && 玩家摇杆.axisX.axisValue < 0)
        {

			布尔后 = true;
			布尔左 = true;
			if (玩家胶囊体.isGrounded && !是否禁止玩家移动)
			{
				unity同步.RPC("同步动画", RPCMode.All, "女_跑步_后", 2);
			}
			if (!是否禁止玩家移动) 人物下半身.localEulerAngles = new Vector3(-90, 50, 90);
		}

		// Idle is chosen only when both axes are exactly zero.
		if (玩家摇杆.axisX.axisValue == 0 && 玩家摇杆.axisY.axisValue == 0 && 玩家胶囊体.isGrounded && !是否禁止玩家移动)
		{


			unity同步.RPC("同步动画", RPCMode.All, "女_跑步_静止", 2);

		}

		// Joystick flags replace last frame's flags; held keys and releases then override them.
		全局布尔前 = 布尔前;
		全局布尔后 = 布尔后;
		全局布尔左 = 布尔左;
		全局布尔右 = 布尔右;

		// A held key forces its flag on. On the frame of release, GetKeyUp clears the flag even if
		// the joystick had set it.
		if (Input.GetKey(KeyCode.W)) 全局布尔前 = true;
		else if (Input.GetKeyUp(KeyCode.W)) 全局布尔前 = false;

		if (Input.GetKey(KeyCode.S))  全局布尔后 = true;
		else if (Input.GetKeyUp(KeyCode.S))  全局布尔后 = false;

		if (Input.GetKey(KeyCode.A)) 全局布尔左 = true;
		else if (Input.GetKeyUp(KeyCode.A))  全局布尔左 = false;

		if (Input.GetKey(KeyCode.D))  全局布尔右 = true;
		else if (Input.GetKeyUp(KeyCode.D))  全局布尔右 = false;
	}

	void FixedUpdate()
	{

		if (玩家胶囊体.isGrounded && !是否禁止玩家移动)
		{

			// Forward and back both add, so together they cancel. Left wins over right because of
			// the else.
			if (全局布尔前) 向量三.x += 玩家加速度;
			if (全局布尔后) 向量三.x += -玩家加速度;

			if (全局布尔左) 向量三.z += 玩家加速度;
			else if (全局布尔右) 向量三.z += -玩家加速度;




			// Clamps to ±walk speed and snaps magnitudes up to 0.01 to zero. Example: speed 100
			// and acceleration 20 reach the cap in five steps.
			if (向量三.x >= 玩家行走速度) 向量三.x = 玩家行走速度;
			else if (向量三.x <= -玩家行走速度) 向量三.x = -玩家行走速度;
			else if (向量三.x <= 0.01f && 向量三.x >= -0.01f) 向量三.x = 0;

			if (向量三.z >= 玩家行走速度)  向量三.z = 玩家行走速度; 
			else if (向量三.z <= -玩家行走速度)  向量三.z = -玩家行走速度; 
			else if (向量三.z <= 0.01f && 向量三.z >= -0.01f)  向量三.z = 0;

		}


		if (玩家胶囊体.isGrounded)
		{

			// An axis without input is multiplied by 玩家减速度 each step. With 0.8, a value of 10
			// becomes 8, then 6.4, and so on, until the snap above zeroes it, which happens only
			// while movement is allowed.
			if (向量三.x != 0 || 向量三.z != 0)
			{



				if (!全局布尔前 && !全局布尔后)
				{

					向量三 = new Vector3(向量三.x * 玩家减速度, 向量三.y, 向量三.z);


				}
				if (!全局布尔左 && !全局布尔右)
				{

					向量三 = new Vector3(  向量三.x, 向量三.y, 向量三.z * 玩家减速度);
				}


			}
		}
		// Gravity accumulates only in the air. On the ground, y keeps its last value until a jump
		// overwrites it.
		if (!玩家胶囊体.isGrounded) 向量三.y += -重力;


		if (Input.GetKey(KeyCode.Space) && 玩家胶囊体.isGrounded)
		{

			向量三.y = 跳跃高度;
			unity同步.RPC("同步动画", RPCMode.All, "女_跳跃", 2);

		}

		// On the ground the whole velocity is converted to world space. In the air only the
		// vertical part is refreshed, so horizontal world motion stays as it was at takeoff, and
		// turning in flight does not redirect it.
		if (玩家胶囊体.isGrounded)
		{
			暂时的向量三 = transform.TransformDirection(向量三);
		}
		else if (!玩家胶囊体.isGrounded)
		{

			暂时的向量三_1 = transform.TransformDirection(向量三);
			暂时的向量三 = new Vector3(暂时的向量三.x, 暂时的向量三_1.y, 暂时的向量三.z);
		}
		// Velocity is scaled by 1/1000 per fixed step, so 100 moves 0.1 units.
		玩家胶囊体.Move(暂时的向量三 / 1000f);
	}


	[RPC]
	public void 玩家身体部位动画区分函数(int 整体, int 上半身, int 下半身)
	{
		// The int arguments are converted to the float weights that SetLayerWeight takes.
		人物动画.SetLayerWeight(0, 整体);
		人物动画.SetLayerWeight(1, 上半身);
		人物动画.SetLayerWeight(2, 下半身);
	}

	[RPC]
	public void 同步动画(string 动画名称, int 动画层数)
	{
		人物动画.Play(动画名称, 动画层数);
	}
}
