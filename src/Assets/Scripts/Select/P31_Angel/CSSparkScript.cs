/*
 * Pools spark sprites. Start expands each template into inactive copies held in m_InstanceList.
 * Sparking activates random free sparks at a start point, fades them out over 2.5 seconds and
 * pushes them with a random upward force. Each one moves to m_PoolList until SparkFinish
 * deactivates it, stops it and returns it. MoveToPlus tweens a spark to the target stored by the
 * latest Sparking call.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class CSSparkScript : MonoBehaviour
{
	public GameObject[] m_Sparks;
	/// <summary>
	/// Counts sparks per template, including the template itself. For example, 10 gives the
	/// template plus 9 clones, so three templates give 30 sparks. At 1 or below no clones are made.
	/// </summary>
	public int	m_BackupCount = 10;
	
	protected List<GameObject> m_InstanceList = new List<GameObject>();
	protected List<GameObject> m_PoolList = new List<GameObject>();
	
	protected Vector3	m_TargetPosition;
	
	
	void 	Start () 
	{
		m_InstanceList.Clear();
		m_PoolList.Clear();
		
		foreach(GameObject obj in m_Sparks)
		{
			m_InstanceList.Add(obj);
			for(int i=0; i<m_BackupCount-1; i++)
			{
				GameObject instance = Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
				instance.transform.parent = transform;
				instance.transform.localPosition = obj.transform.localPosition;
				instance.transform.localScale = obj.transform.localScale;
				m_InstanceList.Add(instance);
				instance.SetActiveRecursively(false);
			}
			obj.SetActiveRecursively(false);
		}
	}
	
	public void Sparking(int count, Vector3 startpoint, Vector3 target)
	{
		for(int i=0; i<count; i++)
		{
			// The loop stops once every spark is in use, so a request above the free count emits
			// only what is free.
			if(m_InstanceList.Count <= 0)
				break;

			int randomindex = Random.Range(0, m_InstanceList.Count);
			GameObject obj = m_InstanceList[randomindex];
			obj.SetActiveRecursively(true);
			
			obj.transform.localPosition = startpoint;
	
			UISprite sprite = obj.GetComponent<UISprite>();
			
			if(sprite != null)
			{
				sprite.color = Color.white;
				TweenParms tweenparms = new TweenParms().AutoKill(true).Prop("color", new Color(1,1,1,0)).Ease(EaseType.EaseOutSine);
				tweenparms.OnComplete(this.gameObject, "SparkFinish", obj, SendMessageOptions.DontRequireReceiver);
				HOTween.To(sprite, 2.5f, tweenparms);
			}
			
			// Each spark needs a Rigidbody. The force is random within -1 to 1 on x and 1 to 2 on
			// y.
			obj.rigidbody.AddForce(new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(1.0f, 2.0f), 0));
			
			m_PoolList.Add(obj);
			m_InstanceList.Remove(obj);
		}
		
		m_TargetPosition = target;
	}
	
	public void MoveToPlus(GameObject obj)
	{
		TweenParms tweenparms = new TweenParms().AutoKill(true).Prop("localPosition", m_TargetPosition).Ease(EaseType.EaseOutQuart);
		tweenparms.OnComplete(this.gameObject, "SparkFinish", obj, SendMessageOptions.DontRequireReceiver);
		
		HOTween.To(obj.transform, 1.0f, tweenparms);
	}
	
	public void SparkFinish(GameObject obj)
	{
		obj.SetActiveRecursively(false);
		// The velocity is cleared so a reused spark does not carry its previous motion into its
		// next Sparking.
		obj.rigidbody.velocity = Vector3.zero;
		m_InstanceList.Add(obj);
		m_PoolList.Remove(obj);
	}
}
