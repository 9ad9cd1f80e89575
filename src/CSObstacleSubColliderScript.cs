/*
 * Relays trigger entries on this box collider to a parent obstacle, passing both colliders.
 */
using UnityEngine;

[RequireComponent( typeof(BoxCollider) )]
public class CSObstacleSubColliderScript : MonoBehaviour 
{
	public CSObstacleScript			m_parent;
	
	void Start () 
	{
		collider.isTrigger = true;
	}
	
	void OnTriggerEnter( Collider other )
	{
		// With no parent assigned, trigger entries are dropped.
		if( m_parent != null )
		{
			m_parent.OnCollision( other, collider );
		}
	}
}
