using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The photo shoot (issue 9): capture panel, camera button, choose-photo screen, album.
public class PhotoTests : GameTest
{
	[Fact]
	public void TheAlbumKeepsOnlyABetterRank()
	{
		StartToMainMenu();
		string list = Path.Combine(Temp, "PhotoAlbum", "PhotoAlbumData.txt");
		Texture2D good = new Texture2D(8, 8), bad = new Texture2D(4, 4), great = new Texture2D(12, 12);
		CSPhotoAlbumDataScript.SavePhoto(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1, good, CSGlobalDefineScript.PHOTORANK_TYPE.GOOD);
		CSPhotoAlbumDataScript.SavePhoto(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1, bad, CSGlobalDefineScript.PHOTORANK_TYPE.BAD);
		Assert.Equal(CSGlobalDefineScript.PHOTORANK_TYPE.GOOD, CSPhotoAlbumDataScript.GetImageRank(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1));
		Texture2D kept = new Texture2D(2, 2);
		kept.LoadImage(File.ReadAllBytes(CSPhotoAlbumDataScript.GetImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1)));
		Assert.Equal(8, kept.width);
		Assert.Equal(new[] { "version\t1", "1\t2\t1\tSA_1_2_1\t2" }, File.ReadAllLines(list));

		CSPhotoAlbumDataScript.SavePhoto(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1, great, CSGlobalDefineScript.PHOTORANK_TYPE.GREAT);
		kept.LoadImage(File.ReadAllBytes(CSPhotoAlbumDataScript.GetImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 1)));
		Assert.Equal(12, kept.width);
		Assert.Equal(new[] { "version\t1", "1\t2\t1\tSA_1_2_1\t1" }, File.ReadAllLines(list));
		Assert.Equal(string.Empty, CSPhotoAlbumDataScript.GetImagePath(CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02, CSGlobalDefineScript.BIKINI_TYPE.BIKINI_03, 2));
	}
}
