/*
 * On the owning client, every frame turns the body sideways and the camera up or down from drag
 * input on two touch pads, and twists the waist and legs to match. The drag area and the fire
 * button run the same rotation code, so dragging on the fire button also aims. Horizontal drag is
 * summed in 暂存的x, and the leg pose is snapped back once that sum passes plus or minus 300.
 */
using UnityEngine;

public class PUN_滑动 : MonoBehaviour {
    public Transform 玩家;
    public float 玩家滑动区域滑动速度;
    public Transform 人物腰部;
    public Transform 人物腿;
    public Transform 主摄像机;
    ETCTouchPad 玩家滑动区域;
    ETCTouchPad 开枪按钮;
    public float 暂存的x;
    public PhotonView unity同步;

	void Awake () {
        开枪按钮 = GameObject.Find("EasyTouchControlsCanvas(Clone)/活着的UI/开枪按钮").GetComponent<ETCTouchPad>();
        玩家滑动区域 = GameObject.Find("EasyTouchControlsCanvas(Clone)/玩家滑动区域").GetComponent<ETCTouchPad>();

	}
	
	void Update () {
        // Only the owner applies touch rotation, so other clients' copies of this player never
        // read the local pads.
        if (unity同步.isMine){
            滑动();
            开枪();
        }
	}
    void 滑动() {
        transform.Rotate(0, 玩家滑动区域.axisX.axisValue * 玩家滑动区域滑动速度 / 100, 0);//横向旋转
        主摄像机.Rotate(玩家滑动区域.axisY.axisValue * -玩家滑动区域滑动速度 / 100, 0, 0);//竖向旋转
        人物腰部.Rotate(玩家滑动区域.axisY.axisValue / 15, 0, 0);//腰部
        人物腿.Rotate(0, 0, 玩家滑动区域.axisX.axisValue * 玩家滑动区域滑动速度 / 100);//横向旋转
        暂存的x += 玩家滑动区域.axisX.axisValue;
        // Example: axisX of 5 each frame reaches 300 after 60 frames, so the leg gets its fixed
        // local angles back and the sum restarts at 0. Both signs reset to the same pose.
        if (暂存的x >= 300)
        {
            人物腿.localEulerAngles = new Vector3(-89.88f, 0, 90);
            暂存的x = 0;
        }
        else if (暂存的x <= -300)
        {
            人物腿.localEulerAngles = new Vector3(-89.88f, 0, 90);
            暂存的x = 0;
        }

    }

    void 开枪(){
        // Same steps as 滑动 but fed by the fire button. Both add into the same 暂存的x, so drag from
        // either pad counts toward the 300 reset.
        transform.Rotate(0, 开枪按钮.axisX.axisValue * 玩家滑动区域滑动速度 / 100, 0);//横向旋转
        主摄像机.Rotate(开枪按钮.axisY.axisValue * - 玩家滑动区域滑动速度 / 100, 0, 0);//竖向旋转
        人物腰部.Rotate(开枪按钮.axisY.axisValue / 15, 0, 0);//腰部
        人物腿.Rotate(0, 0, 开枪按钮.axisX.axisValue * 玩家滑动区域滑动速度 / 100);//横向旋转
        暂存的x += 开枪按钮.axisX.axisValue;
        if (暂存的x >= 300)
        {
            人物腿.localEulerAngles = new Vector3(-89.88f, 0, 90);
            暂存的x = 0;
        }
        else if (暂存的x <= -300)
        {
            人物腿.localEulerAngles = new Vector3(-89.88f, 0, 90);
            暂存的x = 0;
        }

    }


}
