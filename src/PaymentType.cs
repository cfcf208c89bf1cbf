/// <summary>
/// How goods are paid; goods.xml gives payment-type 1 gold, 2 diamond, 3 cash.
/// </summary>
public enum PaymentType
{
	Gold = 1,
	Diamond = 2,
	Cash = 3
}
