/*
 * Screenshot and texture-to-PNG helpers that write into folders under Application.dataPath,
 * creating a folder when it is missing. It also holds a static delegate list that each instance
 * invokes once per frame.
 */
using UnityEngine;
using System.IO;

public class CSScreenShotScript : MonoBehaviour {
    public delegate void TestDelegate();
    /// <summary>
    /// Static, so registrations accumulate and are run by every active instance's Update.
    /// </summary>
    protected static TestDelegate m_TestDelegate;

    void Update()
    {
        if (m_TestDelegate != null)
        {
            m_TestDelegate();
        }
	}

    public static void RegisterTestDelegate(TestDelegate test)
    {
        m_TestDelegate += test;
    }

    public static void CaptureScreen( string foldername, string filename )
    {
        //Check dir folder exist.
        string folderpath = Application.dataPath + "/" + foldername;
        if (!Directory.Exists(folderpath))
        {
            Directory.CreateDirectory(folderpath);
        }

        string fullpath = folderpath + "/" + filename + ".png";
        Application.CaptureScreenshot(fullpath);
        
    }

    /// <summary>
    /// ReadPixels copies from the currently active render target, so this should run after the
    /// frame has rendered.
    /// </summary>
    public static Texture CaptureScreenToTexture()
    {
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.name = "ScreenShot";
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();
        return ss;
    }

    public static void SaveTextureToFolder(Texture2D texture,string foldername, string filename)
    {
        if( texture == null )
          return;

        //Check dir folder exist.
        string folderpath = Application.dataPath + "/" + foldername;
        if (!Directory.Exists(folderpath))
        {
            Directory.CreateDirectory(folderpath);
        }

        // An empty or null filename falls back to the texture's name, which is "ScreenShot" for
        // textures made here.
        string savename = string.IsNullOrEmpty(filename) ? texture.name : filename;
        byte[] bytes = texture.EncodeToPNG();
        // FileMode.Create overwrites an existing file of the same name.
        var file = File.Open(folderpath + "/" + savename + ".png", FileMode.Create);
        var binary = new BinaryWriter(file);
        binary.Write(bytes);
        binary.Close();
        file.Close();
        
    }

    /// <summary>
    /// rt supplies only the size; ReadPixels copies from whatever RenderTexture.active is. A
    /// passed-in targetTexture is reused and renamed instead of allocating a new one.
    /// </summary>
    public static Texture CaptureScreenFromRenderTexture(RenderTexture rt, Texture2D targetTexture)
    {
        if (rt == null)
            return null;
        Texture2D ss = targetTexture;
        if (ss == null)
        {
            ss = new Texture2D(rt.width, rt.height, TextureFormat.RGB24, false, true);
        }
        ss.name = "ScreenShot";
        ss.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
        ss.Apply();
        return ss;
    }
}
