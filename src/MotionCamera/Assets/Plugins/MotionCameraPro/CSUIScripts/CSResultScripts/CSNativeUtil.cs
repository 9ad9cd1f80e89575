using UnityEngine;

/// <summary>
/// device functions (behaviour: issue "Result")
/// </summary>
public class CSNativeUtil
{
	/// <summary>
	/// saves the photo in the device's album; false when not saved
	/// </summary>
	public static bool SaveImageToAlbum(Texture2D texture)
	{
		return false;
	}
}
