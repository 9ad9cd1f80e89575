/// <summary>
/// string table ids of the quit alert (CSStringTableManagerScript.GetString)
/// </summary>
public class StringTable
{
	public const int Preload_Header = 1;
	public const int Preload_Ok = 2;
	public const int Preload_Cancel = 3;
}
