/// <summary>
/// Lists the two fire kinds: NORMAL has the underlying value 0 and MAGIC has 1.
/// </summary>
public enum FIRETYPE{

	NORMAL,
	MAGIC
}
