// Stand-in for NGUI 2.x's widgets: UIWidget (colour, alpha, depth), UISprite / UIFilledSprite (atlas sprite, fill),
// UIAtlas with its Sprite entries, UILabel (text, effect colour) and UITexture (material, texture, uv rect). Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha { get { return color.a; } set { color.a = value; } }

	// NGUI rebuilds the widget's geometry on the next draw; the stand-in draws nothing, so there is nothing to rebuild.
	public virtual void MarkAsChanged() { }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public float fillAmount = 1f;
	public bool fillCenter = true;

	// The atlas entry named spriteName, or null when there is no atlas or no such entry.
	public UIAtlas.Sprite GetAtlasSprite() => atlas != null ? atlas.GetSprite(spriteName) : null;
}

public class UIFilledSprite : UISprite { }

public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name;
		public Rect inner;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name) => spriteList.Find(s => s.name == name);
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor = Color.black;
}

public class UITexture : UIWidget
{
	public Material material;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	Texture m_Texture;

	// The material's _MainTex when there is a material, as the shader samples it.
	public Texture mainTexture
	{
		get { return material != null ? material.GetTexture("_MainTex") : m_Texture; }
		set { m_Texture = value; if (material != null) material.SetTexture("_MainTex", value); }
	}
}
