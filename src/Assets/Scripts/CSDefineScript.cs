/// <summary>
/// Holds the degrees of a full turn as a shared constant.
/// </summary>
public class CSDefineScript
{
	public const float ANGEL_360 = 360.0f;
}
