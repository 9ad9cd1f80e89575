using UnityEngine;

/// <summary>
/// 拍照資料: the photo chosen after a photo shoot, and the number of film slots
/// </summary>
public class CSScreenShotDataScript
{
	public static Texture2D m_SelectTexture = null;
	public static int m_PictureCount = 3;
}
