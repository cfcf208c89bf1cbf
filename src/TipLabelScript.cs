/*
 * Shows one tip chosen at random; Awake builds the list so that it exists before Start reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipLabelScript : MonoBehaviour {

	private List<string> tipList;
	public UILabel tipLabel;

	// Use this for initialization
	void Awake () {
		tipList = new List<string>();
		tipList.Add("2连消获得蓝宝石");
		tipList.Add("3连消获得绿宝石");
		tipList.Add("4连消获得紫宝石");
		tipList.Add("5连消获得橙宝石");
		tipList.Add("6连消获得黄宝石");
	}

	void Start () {
		// The upper bound of the integer Random.Range is exclusive, so the index runs from 0 to 4.
		int i = Random.Range(0,tipList.Count);
		tipLabel.text = "  Tips：不同连可消获得不同宝石\n"+tipList[i];
	}
}
