/*
 * Makes room in the result list for the player's new rank. ReOrder moves each row from index
 * playerrank - 1 down by 80 after a 0.5-second delay, except the last row, which slides out to x
 * 500. ReOrder2 then moves that last row to y = 280 - 80 * rank, for example y 40 at rank 3.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSResultRankRootScript : MonoBehaviour {
	public GameObject[] m_RankOrder;
	
	protected int m_PlayerRank;

	private void ReOrder(int playerrank){
		m_PlayerRank  = playerrank;
		for(int i=0;i<m_RankOrder.Length;i++){
			if(i>=playerrank-1){
				if(i == m_RankOrder.Length - 1){
					CSFunctionScript.LocalMoveTo(m_RankOrder[i].transform,new Vector3(500,m_RankOrder[i].transform.localPosition.y,-1),0.5f,EaseType.EaseOutSine,ReOrder2,0);
				}else{
					CSFunctionScript.LocalMoveTo(m_RankOrder[i].transform,new Vector3(m_RankOrder[i].transform.localPosition.x,m_RankOrder[i].transform.localPosition.y-80,-1),0.5f,EaseType.EaseOutSine,null,0.5f);
				}
			}
		}
	}
	
	private void ReOrder2(){
		int index = m_RankOrder.Length-1;
		CSFunctionScript.LocalMoveTo(m_RankOrder[index].transform,new Vector3(0,280 - 80 * m_PlayerRank,-1),0.5f,EaseType.EaseOutSine,null,0);
	}
}
