/*
 * Rotates a UI transform about its Z axis by the touch pad's horizontal axis divided by 减速倍率, then
 * keeps it coasting in the same direction after release, with the added spin fading to zero over
 * about half a second.
 */
using UnityEngine;

public class PUN_雷达旋转 : MonoBehaviour {


	public float 减速倍率;
	public ETCTouchPad chumoban;
	public Transform leidaui;
	public float i;
	public string str;
	public int ad;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
		void Update () {


		if (chumoban.axisX.axisValue > 0) {
			str = ">";
			i = 0.5f;
			leidaui.Rotate (
				0, 
				0,
				chumoban.axisX.axisValue / 减速倍率);
		} else if (chumoban.axisX.axisValue < 0) {
			str = "<";
			i = -0.5f;
			leidaui.Rotate (
				0,
				0,
				chumoban.axisX.axisValue / 减速倍率);
		}





		// After a rightward drag, i starts at 0.5 and falls by frame time, so the extra i*4
		// degrees per frame shrinks until it reaches zero; the leftward case mirrors this with
		// negative i.
		if (str == ">" && i > 0 && chumoban.axisX.axisValue == 0) {
			i -= Time.deltaTime;
			if (i > 0) {
				leidaui.Rotate (0, 0, i * 4);
			} 

		}

		if (str == "<" && i < 0) {
			ad = 666666666;
			if (chumoban.axisX.axisValue == 0) {
				i += Time.deltaTime;
				if (i < 0) {
					leidaui.Rotate (0, 0, i * 4);
				}
			}
		}
	}
}
