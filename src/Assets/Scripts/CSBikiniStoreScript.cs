/*
 * Fills the bikini store with one child item per listed bikini. Initial destroys every child
 * except the first, which serves as the template slot, and then starts DoInitial. DoInitial fills
 * that first slot and instantiates a copy of m_BikiniItem for each further entry, one per frame.
 * After the tutorial ends, bargain bikinis come first, then the default entries, then the rest of
 * the database. During the tutorial, every database entry is listed in order. The static
 * m_Instance lets item buttons call CloseBikiniSelect and ShowBikiniSelect to move the selection
 * mark.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CSBikiniStoreScript : MonoBehaviour 
{
	
	public GameObject m_BikiniItem;
	public Vector3 m_Offset;
	
	/// <summary>
	/// Assigned in Awake, so when several stores exist it holds the one that awoke last.
	/// </summary>
	public static CSBikiniStoreScript m_Instance;
	
	private void Awake()
	{
		m_Instance = this;
	}
	
	void Start() 
	{
		Initial();
	}
	
	/// <summary>
	/// Only types 25 to 28 can be hidden. They are hidden while their saved count is zero and the
	/// database's enabled list lacks them. Every other type returns true.
	/// </summary>
	private bool IsBikiniEnabled( CSGlobalDefineScript.BIKINI_TYPE bikiniType )
	{
		switch( bikiniType )
		{
		case CSGlobalDefineScript.BIKINI_TYPE.BIKINI_25:
		case CSGlobalDefineScript.BIKINI_TYPE.BIKINI_26:
		case CSGlobalDefineScript.BIKINI_TYPE.BIKINI_27:
		case CSGlobalDefineScript.BIKINI_TYPE.BIKINI_28:
			{
				if ( CSSaveDataScript.m_BikiniSaveArray[ (int)bikiniType ].m_Count == 0
					 && !CSDataBaseScript.GetInstance().m_enabledBikini.Contains( (int)bikiniType ) )
				{
					return false;
				}
			}	
			break;
		}
		return true;
	}
	
    private IEnumerator DoInitial() 
    {
		Transform _first = transform.GetChild( 0 );
		Vector3 _firstpos = _first.localPosition;
		
		// These are data indices, not bikini types. An entry already placed as a bargain is
		// skipped here, and both lists are skipped in the final pass, so each entry appears once.
		List<int> defaultBikini = new List<int>{ 0, 1, 2, 28, 29 };
		List<int> bargainBikini = new List<int>();
		// Counts the items placed so far. The item at zero reuses the existing first child. Item n
		// is placed at the first child's position plus m_Offset times n; with an offset of
		// (0,-150,0), the third item sits 300 units below the first.
		int _offset = 0;
		if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
		{
			foreach ( KeyValuePair< int, CSDataBaseScript.CSBargain > bargain in CSDataBaseScript.GetInstance().m_BargainBikinis )
			{
				// A count of -1 marks an owned bikini, as set by the buy button. Such a bikini is
				// left out of the bargain group but can still be listed by the later passes.
				if ( CSSaveDataScript.m_BikiniSaveArray[ bargain.Key ].m_Count == -1 ) continue;
				if ( !IsBikiniEnabled( (CSGlobalDefineScript.BIKINI_TYPE)bargain.Key ) ) continue;
				
				int index = CSDataBaseScript.GetInstance().GetBikiniDataIndex( (CSGlobalDefineScript.BIKINI_TYPE)bargain.Key );
				if ( index == -1 ) continue;
				bargainBikini.Add( index );
				if ( _offset == 0 )
				{
					_first.gameObject.SendMessage( "InitialItem", index );
				}
				else
				{
					GameObject _bikiniitem = Instantiate( m_BikiniItem, Vector3.zero, Quaternion.identity ) as GameObject;
					_bikiniitem.SendMessage( "InitialItem", index );
					_bikiniitem.transform.parent = transform;
					_bikiniitem.transform.localPosition = _firstpos + m_Offset * _offset;
					_bikiniitem.transform.localScale = Vector3.one;
				}
				_offset++;
				// Waiting a frame after each item spreads the instantiation cost over several
				// frames.
				yield return null;        
			}
			
			foreach ( int index in defaultBikini )
			{
				if ( bargainBikini.Contains( index ) ) continue;
				CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().m_BikiniDataArray[ index ];
				if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END && bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.PRESENT_TYPE )
				{
					// A present-type default is listed only once its saved count is nonzero.
					if ( CSSaveDataScript.m_BikiniSaveArray[(int)bikiniData.m_BikiniType].m_Count == 0 ) continue;
				}
				
				if ( _offset == 0 )
				{
					_first.gameObject.SendMessage( "InitialItem", index );
				}
				else
				{
					GameObject _bikiniitem = Instantiate( m_BikiniItem, Vector3.zero, Quaternion.identity ) as GameObject;
					_bikiniitem.SendMessage( "InitialItem", index );
					_bikiniitem.transform.parent = transform;
					_bikiniitem.transform.localPosition = _firstpos + m_Offset * _offset;
					_bikiniitem.transform.localScale = Vector3.one;
				}
				_offset++;
	            yield return null;
			}
		}
		
		int _count = CSDataBaseScript.GetInstance().m_BikiniDataArray.Length;
		for ( int i = 0; i < _count; i++ )
		{			
			CSDataBaseScript.CSBikiniData bikiniData = CSDataBaseScript.GetInstance().m_BikiniDataArray[ i ];
			// During the tutorial none of these filters apply, so every database entry is listed.
			if ( CSSaveDataScript.m_TutorialStep == CSSaveDataScript.TUTORIALSTEP_TYPE.END )
			{
				if ( bargainBikini.Contains( i ) || defaultBikini.Contains( i ) ) continue;
				if ( bikiniData.m_BuyType == CSGlobalDefineScript.ITEMBUY_TYPE.PRESENT_TYPE )
				{
					if ( CSSaveDataScript.m_BikiniSaveArray[(int)bikiniData.m_BikiniType].m_Count == 0 ) continue;
				}
				if ( !IsBikiniEnabled( bikiniData.m_BikiniType ) ) continue;
			}
			
			if ( _offset == 0 )
			{
				_first.gameObject.SendMessage( "InitialItem", i );
			}
			else
			{
				GameObject _bikiniitem = Instantiate( m_BikiniItem, Vector3.zero, Quaternion.identity ) as GameObject;
				_bikiniitem.SendMessage( "InitialItem", i );
				_bikiniitem.transform.parent = transform;
				_bikiniitem.transform.localPosition = _firstpos + m_Offset * _offset;
				_bikiniitem.transform.localScale = Vector3.one;
			}
			_offset++;
            yield return null;        
		}
		
		BoxCollider _bc = GetComponent<BoxCollider>();
		if ( _bc )
		{
			// The collider grows with the item count. With m_Offset (200,0,0) and 10 items, the
			// size is 200*10*2+700 = 4700 wide and 0*10*2+600 = 600 high.
			_bc.size = new Vector3( Mathf.Abs( m_Offset.x ) * _offset * 2 + 700, Mathf.Abs( m_Offset.y ) * _offset * 2 + 600, 0 );
		}
        yield return null;		
    }
	
	public void Initial()
	{
		// The first child is kept as the template slot. Destroy only takes effect at the end of
		// the frame, so the loop over children is not disturbed.
		Transform _first = transform.GetChild( 0 );
		foreach ( Transform child in transform )
		{
			if ( child == transform ) continue;
			if ( child == _first ) continue;
			Destroy( child.gameObject );
		}
		StartCoroutine( DoInitial() );
	}
	
    public void CloseBikiniSelect( CSGlobalDefineScript.BIKINI_TYPE type ) 
	{
		// Clears the mark on the first child whose item has the given type. Children without a
		// store item component are skipped.
		foreach ( Transform child in transform )
		{
			if ( child == null ) continue;
			
			CSBikiniStoreItemScript _item = child.GetComponent<CSBikiniStoreItemScript>();
			if ( _item && _item.m_BikiniType == type )
			{
				_item.Select( false );
				break;
			}
		}
	}
	
    public void ShowBikiniSelect( CSGlobalDefineScript.BIKINI_TYPE type ) 
	{
		foreach ( Transform child in transform )
		{
			if ( child == null ) continue;
			
			CSBikiniStoreItemScript _item = child.GetComponent<CSBikiniStoreItemScript>();
			if ( _item && _item.m_BikiniType == type )
			{
				_item.Select( true );
				break;
			}
		}
	}
	
	void Reset()
	{
		// Hides the buy button of every child that carries a CSBikiniItemScript2 component with a
		// buy button assigned.
		foreach ( Transform child in transform )
		{
			CSBikiniItemScript2 _item = child.GetComponent<CSBikiniItemScript2>();
			if ( _item && _item.m_BuyButton )
			{
				_item.m_BuyButton.SetActiveRecursively( false );
			}
		}
	}
}
