/// <summary>
/// string table ids of the purchase messages (CSStringTableManagerScript.GetString)
/// </summary>
public enum CSStringIndex
{
	eMsgTransaction = 361,
	eMsgTransacFail = 362,
	eMsgTransacCancel = 363,
}
