/*
 * Keeps a serialized list of named animation keys, each with a time and an integer key.
 * SetNewKeyData appends entries and GetKeyData looks them up by name.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class AnimationKeyData
{
	public string m_name = string.Empty;
	public float m_time;	
	public int m_key;
}

[AddComponentMenu("SlidingAngel/CSAnimationKeyScript")]
public class CSAnimationKeyScript : MonoBehaviour {
	public List <AnimationKeyData> m_keyData = new List<AnimationKeyData>();
	
 
	
	public void SetNewKeyData(string name, float time = 0, int key = 0)
	{
		AnimationKeyData keyData = new AnimationKeyData();
		
		keyData.m_name = name;
		keyData.m_time = time;
		keyData.m_key = key;
		
		m_keyData.Add (keyData);
	}
	
	/// <summary>
	/// Linear scan that returns the first entry with a matching name, since duplicate names can be
	/// added, or null when none matches.
	/// </summary>
	public AnimationKeyData GetKeyData(string name)
	{
		foreach(AnimationKeyData data in m_keyData)
		{
			if(data.m_name == name)
			{
				return data;
			}
		}
		return null;
	}
}
