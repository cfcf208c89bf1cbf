/*
 * A level selection module. Open moves it to the origin and turns on its background camera. Close
 * restores its start position and turns the camera off. Start records that position, hides the
 * module and shows the live info, and the diamond info stays hidden in every state.
 */
using UnityEngine;

public class LevelChooseModule : BaseModuleScript
{
	private Vector3 initPosition;
	public GameObject BackgroundCamera;
	public GameObject _MainCamera;
	public LiveInfosScript liveInfos;
	public DiamondInfosScript diamondInfos;
	public GoldInfosScript goldInfos;
	public UISprite goldSprite;
	public UISprite goldPlusSprite;
	public GameObject goldLabel;
	
	private Vector3 goldPos;
	private Vector3 livePos;
	// Use this for initialization
	void Start ()
	{
		initPosition = transform.localPosition;
		// Hidden from the start, so the screen only appears once Open is called.
		this.gameObject.SetActive(false);
		BackgroundCamera.SetActive(false);

		liveInfos.gameObject.SetActive (true);
		goldPos = goldInfos.transform.localPosition;
		diamondInfos.gameObject.SetActive (false);
	}

	override public void Open ()
	{
		this.gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;
		BackgroundCamera.SetActive(true);
		diamondInfos.gameObject.SetActive (false);
	}

	override public void Close ()
	{
		transform.localPosition = initPosition;
		this.gameObject.SetActive(false);
		BackgroundCamera.SetActive(false);
		diamondInfos.gameObject.SetActive (false);
	}
	void Update ()
	{
	
	}
}
