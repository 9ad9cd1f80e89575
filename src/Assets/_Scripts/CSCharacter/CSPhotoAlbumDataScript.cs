/*
 * Keeps a persistent photo album indexed by angel type, bikini type and pose, with five poses per
 * pair; each slot holds a file name and a rank. Awake registers the component as the static
 * instance, fills every slot with a default entry and creates the album folder under the
 * persistent data path if it is missing. Start then loads the tab-separated index file from that
 * folder. The static methods forward to the instance to save a full-size PNG and a quarter-size
 * thumbnail, rewrite the index, or return a slot's paths and rank. The index is also rewritten
 * when the component is destroyed.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class CSPhotoData
{
	public string m_photoName;
	public CSGlobalDefineScript.PHOTORANK_TYPE m_photoRank;
	public CSPhotoData()
	{
		m_photoName = string.Empty;
		m_photoRank = CSGlobalDefineScript.PHOTORANK_TYPE.BAD;
	}
};

public class CSPhotoAlbumDataScript : MonoBehaviour
{
	/// <summary>
	/// Dimensions are angel count by bikini count by 5, so every poseIndex argument must be 0 to 4.
	/// </summary>
	private CSPhotoData[,,] m_photoAlbumData = new CSPhotoData[(int)CSGlobalDefineScript.ANGEL_TYPE.AMGEL_MAX, (int)CSGlobalDefineScript.BIKINI_TYPE.BIKINI_MAX, 5];
	private string m_photoAlbumPath;

	private static CSPhotoAlbumDataScript s_instance;

	void Awake()
	{
		// The static wrappers read this reference and return defaults until Awake has run.
		s_instance = this;
		
		// Filling every slot here means later reads and writes never meet a null element, and an
		// unsaved slot reports an empty name and BAD rank.
		for(int angelIndex = 0; angelIndex < m_photoAlbumData.GetLength(0); ++angelIndex)
		{
			for(int bikiniIndex = 0; bikiniIndex < m_photoAlbumData.GetLength(1); ++bikiniIndex)
			{
				for(int poseIndex = 0; poseIndex < m_photoAlbumData.GetLength(2); ++poseIndex)
				{
					m_photoAlbumData[angelIndex, bikiniIndex, poseIndex] = new CSPhotoData();
				}
			}
		}
		
		m_photoAlbumPath = Path.Combine(Application.persistentDataPath, "PhotoAlbum");
		if (!Directory.Exists(m_photoAlbumPath))
		{
			Directory.CreateDirectory(m_photoAlbumPath);
		}
	}
	
	// Use this for initialization
	void Start()
	{
		string filePath = Path.Combine(m_photoAlbumPath, "PhotoAlbumData.txt");
		if (File.Exists(filePath))
		{
			int lineIndex = 0;
			string[] lines = File.ReadAllLines(filePath);
			char[] separator = new char[]{'\t'};
			foreach (string line in lines)
			{
				string[] datas = line.Split(separator);
				// The first line must contain "version"; otherwise parsing stops and every slot
				// keeps its default.
				if (lineIndex == 0)
				{
					if (!datas[0].Contains("version"))
					{
						break;
					}
				}
				else
				{
					// Each later line holds angel, bikini, pose, file name and rank as an integer,
					// separated by tabs, in the same layout that SaveAlbumData writes.
					int angelIndex = int.Parse(datas[0]);
					int bikiniIndex = int.Parse(datas[1]);
					int poseIndex = int.Parse(datas[2]);

					m_photoAlbumData[angelIndex, bikiniIndex, poseIndex].m_photoName = datas[3];
					m_photoAlbumData[angelIndex, bikiniIndex, poseIndex].m_photoRank = (CSGlobalDefineScript.PHOTORANK_TYPE)int.Parse(datas[4]);
				}

				++lineIndex;
			}
		}
	}
	
	void OnDestroy()
	{
		// Writes the index as the component goes away.
		SaveAlbumData();
	}
	
	void SaveAlbumData()
	{
		List<string> writeDatas = new List<string>();
		// This header is what Start checks for on the first line.
		writeDatas.Add("version\t1");
		for(int angelIndex = 0; angelIndex < m_photoAlbumData.GetLength(0); ++angelIndex)
		{
			for(int bikiniIndex = 0; bikiniIndex < m_photoAlbumData.GetLength(1); ++bikiniIndex)
			{
				for(int poseIndex = 0; poseIndex < m_photoAlbumData.GetLength(2); ++poseIndex)
				{
					// Only slots with a photo name are written, so empty slots return to their
					// defaults on reload.
					if (!string.IsNullOrEmpty(m_photoAlbumData[angelIndex, bikiniIndex, poseIndex].m_photoName))
					{
						writeDatas.Add(angelIndex + "\t" + bikiniIndex + "\t" + poseIndex + "\t" + m_photoAlbumData[angelIndex, bikiniIndex, poseIndex].m_photoName + "\t" + (int)m_photoAlbumData[angelIndex, bikiniIndex, poseIndex].m_photoRank);
					}
				}
			}
		}
		
		if (writeDatas.Count > 0)
		{
			string filePath = Path.Combine(m_photoAlbumPath, "PhotoAlbumData.txt");
			File.WriteAllLines(filePath, writeDatas.ToArray());
		}
	}
	
	void DoSavePhoto(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini, int poseIndex, Texture2D texture, CSGlobalDefineScript.PHOTORANK_TYPE rank)
	{
		// The photo is stored only when the new rank's value is no greater than the stored one; an
		// equal rank overwrites the existing photo.
		if (rank > m_photoAlbumData[(int)angel, (int)bikini, poseIndex].m_photoRank)
			return;
		
		if (texture)
		{
			// The name has no extension: angel 1, bikini 2, pose 3 gives "SA_1_2_3", and the
			// getters later add ".png" or "_small.png".
			String fileName =  "SA_" + (int)angel + "_" + (int)bikini + "_" + poseIndex;
			String filePath = Path.Combine(m_photoAlbumPath, fileName);
			File.WriteAllBytes(filePath + ".png", texture.EncodeToPNG());
			
			int texWidth = texture.width;
			int texHeight = texture.height;
			// The thumbnail keeps every fourth pixel in each direction, with no averaging. A
			// 1024x768 photo becomes 256x192, and thumbnail pixel (10,5) copies source pixel
			// (40,20). Leftover rows or columns when a size is not a multiple of 4 are dropped.
			int smallWidth = texWidth / 4;
			int smallHeight = texHeight / 4;
			Color[] colors = texture.GetPixels();
			Color[] smallColors = new Color[smallWidth * smallHeight];
			for(int j = 0; j < smallHeight; ++j)
			{
				for(int i = 0; i < smallWidth; ++i)
				{
					smallColors[j * smallWidth + i] = colors[j * 4 * texWidth + i * 4];
				}
			}
			
			Texture2D smallTexture = new Texture2D(smallWidth, smallHeight);
			smallTexture.SetPixels(smallColors);
			smallTexture.Apply();
			File.WriteAllBytes(filePath + "_small.png", smallTexture.EncodeToPNG());
			// The temporary texture is needed only for encoding, so it is destroyed right after.
			Destroy(smallTexture);
			
			m_photoAlbumData[(int)angel, (int)bikini, poseIndex].m_photoName = fileName;
			m_photoAlbumData[(int)angel, (int)bikini, poseIndex].m_photoRank = rank;

			// The index is rewritten at once, so the slot's entry is on disk even if OnDestroy
			// never runs.
			SaveAlbumData();

			Debug.Log("Save photo to (" + filePath + ".png)");
		}
	}

	string DoGetImagePath(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini, int poseIndex)
	{
		// The path is built from the album folder and the stored name; an empty string means the
		// slot has no photo.
		if (!string.IsNullOrEmpty(m_photoAlbumData[(int)angel, (int)bikini, poseIndex].m_photoName))
			return Path.Combine(m_photoAlbumPath, m_photoAlbumData[(int)angel, (int)bikini, poseIndex].m_photoName + ".png");
		
		return string.Empty;
	}

	string DoGetSmallImagePath(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini, int poseIndex)
	{
		if (!string.IsNullOrEmpty(m_photoAlbumData[(int)angel, (int)bikini, poseIndex].m_photoName))
			return Path.Combine(m_photoAlbumPath, m_photoAlbumData[(int)angel, (int)bikini, poseIndex].m_photoName + "_small.png");
		
		return string.Empty;
	}

	CSGlobalDefineScript.PHOTORANK_TYPE DoGetImageRank(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini, int poseIndex)
	{
		return m_photoAlbumData[(int)angel, (int)bikini, poseIndex].m_photoRank;

	}
	
	/// <summary>
	/// When no instance exists, the call does nothing and the photo is not saved.
	/// </summary>
	public static void SavePhoto(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini, int poseIndex, Texture2D texture, CSGlobalDefineScript.PHOTORANK_TYPE rank)
	{
		if (s_instance)
		{
			s_instance.DoSavePhoto(angel, bikini, poseIndex, texture, rank);
		}
	}

	public static string GetImagePath(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini, int poseIndex)
	{
		if (s_instance)
		{
			return s_instance.DoGetImagePath(angel, bikini, poseIndex);
		}

		return string.Empty;
	}

	public static string GetSmallImagePath(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini, int poseIndex)
	{
		if (s_instance)
		{
			return s_instance.DoGetSmallImagePath(angel, bikini, poseIndex);
		}
		
		return string.Empty;
	}

	public static CSGlobalDefineScript.PHOTORANK_TYPE GetImageRank(CSGlobalDefineScript.ANGEL_TYPE angel, CSGlobalDefineScript.BIKINI_TYPE bikini, int poseIndex)
	{
		if (s_instance)
		{
			return s_instance.DoGetImageRank(angel, bikini, poseIndex);
		}

		// Without an instance the rank falls back to BAD, the same value an empty slot reports.
		return CSGlobalDefineScript.PHOTORANK_TYPE.BAD;
	}
}
