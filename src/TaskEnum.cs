/// <summary>
/// Task progress keys, sent by name (ToString). The number is the detail-type of the tasks in
/// task.xml that the key advances.
/// </summary>
public enum TaskEnum
{
	boss_num = 1,
	combo_num = 2,
	special_stage_num = 3
}
