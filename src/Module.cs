/// <summary>
/// Lists nine module identifiers, numbered 0 through 8 in declaration order.
/// </summary>
public enum Module
{
	MainModule,
	BuyModule,
	CannonModule,
	PreparedModule,
	RoleModule,
	MailModule,
	RewardModule,
	DailyRewardModule,
	LevelChooseModule
}
