/*
 * Keeps the textures of a photo shoot in one lazily created shared instance. StoreTexture appends
 * each shot in order, and ClearTextureList empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// keeps the textures taken in a photo shoot
/// </summary>
public class CSScreenShotDataInterface
{
	private static CSScreenShotDataInterface m_Instance;
	protected List<Texture2D> m_TextureList = new List<Texture2D>();

	public static CSScreenShotDataInterface Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new CSScreenShotDataInterface();
			}

			return m_Instance;
		}
	}

	public List<Texture2D> TextureList
	{
		get
		{
			return m_TextureList;
		}
	}

	public void StoreTexture(Texture2D texture)
	{
		// Values are appended as given, with no check for duplicates.
		m_TextureList.Add(texture);
	}

	public void ClearTextureList()
	{
		m_TextureList.Clear();
	}
}
