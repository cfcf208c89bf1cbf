/*
 * Draws one day's cell in the daily reward strip from the dailyReward and status that the manager
 * sets before calling Refresh. The reward with Id 7 shows its cannon image without an amount while
 * the player lacks that cannon. Every other case shows the reward image and amount. Status then
 * changes the look: 0 shows the receive label, 1 turns the background yellow, and any other value
 * turns it green.
 */
using UnityEngine;

public class DailyRewardInfo : MonoBehaviour {
	public UISprite background;
	public UILabel bottomLabel;
	public UILabel showReceiveLabel;
	public DailyReward dailyReward;
	public int status;
	public UITexture texture;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Refresh () {
		if (dailyReward != null) {
			showReceiveLabel.gameObject.SetActive(false);
			if(Player.Instance.GetPlayerCannon(dailyReward.CannonId) == null)
			{
				if(dailyReward.Id == 7)
				{
					LoadImgs.LoadPersistentDataPathImg(dailyReward.CannonImg,Application.persistentDataPath+"/"+dailyReward.CannonImg + ".png",texture);
					texture.width = 100;
					texture.height = 110;
					texture.transform.position -= new Vector3(0,0.02f,0);
					bottomLabel.gameObject.SetActive(false);
				}else{
					LoadImgs.LoadPersistentDataPathImg(dailyReward.Img,Application.persistentDataPath+"/"+dailyReward.Img + ".png",texture);
					bottomLabel.text = dailyReward.Amount + "";
					bottomLabel.gameObject.SetActive(true);
				}
			}else
			{
				LoadImgs.LoadPersistentDataPathImg(dailyReward.Img,Application.persistentDataPath+"/"+dailyReward.Img + ".png",texture);
				bottomLabel.text = dailyReward.Amount + "";
				bottomLabel.gameObject.SetActive(true);
			}
			
			// Status 0 hides the amount label, overriding whatever the branches above set.
			if(status == 0) {
				showReceiveLabel.gameObject.SetActive(true);
				bottomLabel.gameObject.SetActive(false);
			} else if(status == 1) {
				background.spriteName = "yellow";
			} else {
				background.spriteName = "green";
			}
		}
	}
}
