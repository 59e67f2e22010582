/*
 * When a collider tagged Player enters this object's trigger, this object's name is written into
 * the assigned text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PUN_雷达报点 : MonoBehaviour {

	public Text 报点字体;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") {
			报点字体.text = transform.name;
		}

	}
}
