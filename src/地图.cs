/*
 * Loads a named scene additively and asynchronously on top of the current one.
 */
using UnityEngine;


public class 地图 : MonoBehaviour {


	byte 让地图只创建一次;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () { 



	}
	public void 创建地图函数(string 地图名称)
	{
		Application.LoadLevelAdditiveAsync (地图名称);
	}
}
