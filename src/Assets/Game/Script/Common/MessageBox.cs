/// <summary>
/// one-button alert
/// </summary>
public class MessageBox
{
	public static void Show(string title, string message, string button)
	{
		EtceteraAndroid.showAlert(title, message, button, string.Empty);
	}
}
