/*
 * Handles the instruction screen. It shows A and B only when the scroll view is near its bottom,
 * loads the game scene or quits from its buttons, and offers a Unity ad on Android at start and
 * after each button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class 说明界面 : MonoBehaviour {


	public GameObject A;
	public GameObject B;
	public ScrollRect C;

	void Start()
	{
		ShowAd();
	}
	void Update()
	{
		// A value of exactly 0.1 takes this first branch.
		if (C.verticalScrollbar.value <= 0.1f)
		{

			B.SetActive(true);
			A.SetActive(true);
		}
		else if (C.verticalScrollbar.value >= 0.1f)
		{
			B.SetActive(false);			
			A.SetActive(false);
		}
	}

	public void 进入游戏()
	{
		Application.LoadLevel("新年广场");
		ShowAd();
	}

	public void 退出游戏()
	{
		Application.Quit();
		ShowAd();
	}

	public void ShowAd()
	{
		// On other platforms, or when no ad is ready, this does nothing.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Advertisement.IsReady())
			{
				Advertisement.Show();
			}
		}
	}

}
