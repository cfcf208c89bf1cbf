using UnityEngine;

public class DailyRewardModuleScript : BaseModuleScript {
	private Vector3 initPosition;
	// Use this for initialization
	void Start () {
		initPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	override public void Open()
	{
		transform.localPosition = Vector3.zero;
		this.gameObject.SetActive(true);
	}

	override public void Close()
	{
		transform.localPosition = initPosition;
		this.gameObject.SetActive(false);
	}
}
