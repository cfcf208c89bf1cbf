/*
 * Shows a player's role page, made of a profile card and a cannon list. Each Refresh destroys the
 * previous cannon-list clone and builds a fresh one from the roleCannonInfoMgr template; Start
 * fills that template and then hides it, so the template itself stays hidden. The viewer's own
 * data is built locally from Player, while other players are fetched through the processor that
 * Update pumps. Both paths end by refreshing roleInfo and the new clone.
 */
using UnityEngine;

public class RoleModuleScript : BaseModuleScript
{
	private Vector3 initPosition;
	
	public PlayerInfo playerInfo;
	
	RoleCannonInfoMgr tmpRoleCannonInfoMgr;
	
	public RoleCannonInfoMgr roleCannonInfoMgr;

	public RoleInfo roleInfo;

	public MainSceneScript mainScene;
	
	public UIDragScrollView dragScroll;

	public UIPanel baseInfoPanel;
	public UIPanel uiPanel;
	
	NetThreadProcessor processor = new NetThreadProcessor();
	
	// Use this for initialization
	void Start ()
	{
		initPosition = transform.position;
		roleCannonInfoMgr.Refresh (playerInfo);

		roleCannonInfoMgr.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		processor.Process();
	}
	

	public void Refresh(string playerId){
		Player player = Player.Instance;
		PlayerInfo playerInfo = null;
		// Destroying the old clone first keeps only one cannon list under the shared parent.
		if(tmpRoleCannonInfoMgr != null)
		{
			Destroy(tmpRoleCannonInfoMgr.gameObject);
		}
		
		tmpRoleCannonInfoMgr = InitTmpRoleCannonInfoMgr();
		if(playerId != null && playerId.Equals (Player.Instance.PlayerId)){
			playerInfo = new PlayerInfo();
			playerInfo.Name = player.GetName();
			playerInfo.Level = player.Level;
			playerInfo.PlayerId = player.PlayerId;
			playerInfo.MaxScore = player.MaxScore;
			playerInfo.GoldMedal = player.GoldMedal;
			playerInfo.SilverMedal = player.SilverMedal;
			playerInfo.CuMedal = player.CuMedal;
			playerInfo.CurCannonId = player.CurCannonId;
			
			foreach(PlayerCannon playerCannon in player.PlayerCannonList){
				playerInfo.AddPlayerCannon(playerCannon);
			}

			roleInfo.Refresh(playerInfo);
			tmpRoleCannonInfoMgr.Refresh(playerInfo);
		}else{
			
			processor.dialog = mainScene.dialog;
			processor.load = mainScene.load;
			
			// The query result is written to the local playerInfo that both lambdas capture, so
			// the success callback reads what the work delegate fetched.
			processor.threadProcess = () => {
				playerInfo = player.GetPlayerDao().QueryPlayerInfo(player, playerId);
			};
			
			processor.succProcess = () => {
				roleInfo.Refresh(playerInfo);
				tmpRoleCannonInfoMgr.Refresh(playerInfo);
			};
			
			
			processor.OpenLoadAndStartThread();
		}
	}
	
	public void Refresh(PlayerInfo playerInfo){
		if(tmpRoleCannonInfoMgr != null)
		{
			Destroy(tmpRoleCannonInfoMgr.gameObject);
		}
		
		tmpRoleCannonInfoMgr = InitTmpRoleCannonInfoMgr();
		roleInfo.Refresh(playerInfo);
		tmpRoleCannonInfoMgr.Refresh(playerInfo);
	}
	
	public override void Open(){
		this.gameObject.SetActive(true);
		this.transform.localPosition = Vector3.zero;
		dragScroll.enabled = false;
		baseInfoPanel.Refresh();
		uiPanel.Refresh();
	}
	
	public override void Close(){
		this.gameObject.SetActive(false);
		this.transform.localPosition = initPosition;
	}
	
	/// <summary>
	/// The clone copies the template's parent, local position, scale and panel clipRange, so it
	/// sits and clips exactly where the template did. It is activated because Start leaves the
	/// template inactive.
	/// </summary>
	private RoleCannonInfoMgr InitTmpRoleCannonInfoMgr(){
		
		tmpRoleCannonInfoMgr = (GameObject.Instantiate(roleCannonInfoMgr.gameObject) as GameObject).GetComponent<RoleCannonInfoMgr>();
		tmpRoleCannonInfoMgr.transform.parent = roleCannonInfoMgr.transform.parent;
		tmpRoleCannonInfoMgr.transform.localPosition = roleCannonInfoMgr.transform.localPosition;
		tmpRoleCannonInfoMgr.transform.localScale = roleCannonInfoMgr.transform.localScale;
		tmpRoleCannonInfoMgr.gameObject.SetActive (true);
		
		tmpRoleCannonInfoMgr.gameObject.GetComponent<UIPanel> ().clipRange = roleCannonInfoMgr.gameObject.GetComponent<UIPanel> ().clipRange;
		
		return tmpRoleCannonInfoMgr;
	}


	/// <summary>
	/// Forwards to the current clone, so Refresh must have run before the arrow buttons are used.
	/// </summary>
	public void LeftButton(){
		tmpRoleCannonInfoMgr.LeftButton ();
		
	}
	
	public void RightButton(){
		tmpRoleCannonInfoMgr.RightButton ();
	}
}
