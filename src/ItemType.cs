/// <summary>
/// Item kinds are numbered from 1, so Gold is 1 and Cannon is 6, and zero names no member.
/// </summary>
public enum ItemType {
	
	Gold = 1,
	Diamond,
	Live,
	Skill,
	ItemGift,
	Cannon
	
}
