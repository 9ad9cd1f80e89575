/*
 * Builds a radial burst from each configured sprite by cloning it around the centre at equal
 * angles. It can also pulse every copy's alpha forever and spin each copy every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// 속이 터지는 효과 연출 처리
/// </summary>
public class CSShiningEffectScript : MonoBehaviour
{
	/// <summary>
	/// Inspector-set settings for one burst; m_SpriteList is filled in Start with the original
	/// sprite plus its clones.
	/// </summary>
	[System.Serializable]
	public class ShiningObject
	{
		public UISprite m_Sprite;
		public int m_SplitCount;
		public bool m_IsRotate;
		public float m_RoateSpeed;
		public bool m_IsAlpha;
		public float m_AlphaBlendingTime;
		
		public List<UISprite> m_SpriteList;
	}
	
	public ShiningObject[] m_ObjArray;
		
	private void Start()
	{
        foreach( ShiningObject obj in m_ObjArray )
        {
            obj.m_SpriteList = new List<UISprite>();

            // For example, m_SplitCount 4 gives 90 degrees and clones at 90, 180 and 270, with the
            // original keeping its own rotation as the first ray; a count of 1 or less makes no
            // clones.
            float angle = 360.0f / obj.m_SplitCount;
            obj.m_SpriteList.Add( obj.m_Sprite );
            for( int i = 0; i < obj.m_SplitCount - 1; i++ )
            {
                GameObject targetObj = Instantiate( obj.m_Sprite.gameObject, Vector3.zero, Quaternion.identity ) as GameObject;
                // Clones are parented to this object, not to the original sprite's parent.
                targetObj.transform.parent = transform;
				targetObj.transform.localRotation = Quaternion.Euler( 0f, 0f, angle * i + angle );
                targetObj.transform.localPosition = Vector3.zero;
                // Clone size comes from the atlas sprite's inner width and height through
                // localScale, with z set to 0.
                targetObj.transform.localScale = new Vector3( obj.m_Sprite.GetAtlasSprite().inner.width, obj.m_Sprite.GetAtlasSprite().inner.height, 0f );
                obj.m_SpriteList.Add( targetObj.GetComponent<UISprite>() );
            }			
        }
		
		//Alpha Animation
        foreach( ShiningObject obj in m_ObjArray )
        {
            foreach( UISprite sprite in obj.m_SpriteList )
            {
                // Fades each sprite from opaque white to transparent and back, endlessly, over
                // m_AlphaBlendingTime.
                if( obj.m_IsAlpha )
                {
                    sprite.color = Color.white;
                    TweenParms parms = new TweenParms();
                    parms.AutoKill( true );

                    parms.Prop( "color", new Color( 1f, 1f, 1f, 0f ) );
                    parms.Ease( EaseType.EaseOutSine );

                    parms.Loops( -1, LoopType.Yoyo );

                    HOTween.To( sprite, obj.m_AlphaBlendingTime, parms );
                }
            }
        }
	}
	
	private void Update()
	{
        foreach( ShiningObject obj in m_ObjArray )
        {
            foreach( UISprite sprite in obj.m_SpriteList )
            {
                if( obj.m_IsRotate )
                {
                    // Each sprite turns about its own z axis at m_RoateSpeed degrees per second.
                    sprite.transform.Rotate( 0f, 0f, obj.m_RoateSpeed * Time.deltaTime );
                }
            }
        }
	}
}
