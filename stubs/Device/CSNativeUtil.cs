// Stand-in for the device's native functions the game calls (CSNativeUtil): saving a photo in the device's album,
// which is the host's gallery folder (EngineHost.GalleryPath, play's --gallery).
using UnityEngine;

public class CSNativeUtil
{
	/// <summary>
	/// saves the photo in the device's album; false when not saved
	/// </summary>
	public static bool SaveImageToAlbum(Texture2D texture)
	{
		//the device's album is the gallery folder
		if (texture == null || string.IsNullOrEmpty(EngineHost.GalleryPath))
			return false;

		try
		{
			System.IO.Directory.CreateDirectory(EngineHost.GalleryPath);
			string path = System.IO.Path.Combine(EngineHost.GalleryPath, "SlidingAngel_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
			System.IO.File.WriteAllBytes(path, texture.EncodeToPNG());
			Debug.Log("photo saved: " + path);
			return true;
		}
		catch (System.Exception e)
		{
			Debug.LogError(e.Message);
			return false;
		}
	}
}
