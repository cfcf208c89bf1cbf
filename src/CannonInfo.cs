/*
 * Displays a cannon's max level, name and description. Start replays the cannon stored last, and a
 * null cannon leaves the labels unchanged.
 */
using UnityEngine;

public class CannonInfo : MonoBehaviour {
	public UILabel maxLevelLabel;
	public UILabel cannonNameLabel;
	public UILabel descriptionLabel;
	private Cannon cannon;

	// Use this for initialization
	void Start () {
		Refresh();
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void Refresh(){
		Refresh(cannon);
	}
	public void Refresh(Cannon cannon){
		if(cannon == null){
			return;
		}
		this.cannon = cannon;
		// For example, a MaxLevel of 10 shows "LV.10".
		maxLevelLabel.text = "LV."+cannon.MaxLevel;
		cannonNameLabel.text = cannon.Name;
		descriptionLabel.text = cannon.Description;
	}
	public Cannon Cannon{
		get{
			return cannon;
		}
		set{
			cannon = value;
		}
	}
	
}
