/*
 * Picks a set of distinct missions at random from the configured pool and reports whether all of
 * the picked missions are cleared. Start sizes the current-mission array from m_MissionCount, so
 * RandomMission must run after Start. CheckMission then reads that array and sets the flag that
 * GatherBonus exposes.
 */
using System;
using UnityEngine;

public class CSMissionAchievementScript : MonoBehaviour
{
    public CSMission[] m_MissionList;
    public CSAchievement[] m_AchievementList;
    
    /// <summary>
    /// Read when Start allocates the current-mission array, so changing it after Start does not
    /// resize that array.
    /// </summary>
    public int m_MissionCount = 3;					// 미션 개수
    protected CSAchievement[] m_CurrentAchievementList;
    protected CSMission[] m_CurrentMissionList;
    protected bool        m_GatherBonus = false;

    public bool GatherBonus
    { get { return this.m_GatherBonus; } }
    
    void Start()
    {
        m_CurrentMissionList = new CSMission[ m_MissionCount ];
    }

    void Update()
    {
    }

    public void RandomMission()
    {
        for ( int i = 0; i < m_MissionCount; i++ )
        {
            // The first slot cannot collide with anything, so it takes any pool entry directly.
            if ( i == 0 )
            {
                int idx = UnityEngine.Random.Range( 0, m_MissionList.Length );
                m_CurrentMissionList[ i ] = m_MissionList[ idx ];
            }
            else
            {
                // Later slots keep redrawing until the pick differs by reference from every
                // earlier slot. For example, with A and B already in slots 0 and 1, drawing A or B
                // again repeats the draw.
                while ( true )
                {
                    int idx = UnityEngine.Random.Range( 0, m_MissionList.Length );
                    bool bFindSame = false;
                    for ( int j = 0; j < i; j++ )
                    {
                        if ( m_CurrentMissionList[ j ] == m_MissionList[ idx ] )
                        {
                            bFindSame = true;
                            break;
                        }
                    }
                    
                    if ( !bFindSame )
                    {
                        m_CurrentMissionList[ i ] = m_MissionList[ idx ];
                        break;
                    }
                }
            }
        }
    }

    public void CheckMission()
    {
        CSMission		  cCurMission = null;
        CSGlobalDefineScript.MISSION_TYPE eMissionType;

        for ( int i = 0; i < m_MissionCount; i++ )
        {
            cCurMission = m_CurrentMissionList[ i ];

            if ( cCurMission == null )
                continue;

            eMissionType = cCurMission.m_MissionType;
            switch ( eMissionType )
            {
                case CSGlobalDefineScript.MISSION_TYPE.MISSION_PLAYROUND:
                    break;

                case CSGlobalDefineScript.MISSION_TYPE.MISSION_DISTANCE:
                    break;

                case CSGlobalDefineScript.MISSION_TYPE.MISSION_COINS:
                    break;

                case CSGlobalDefineScript.MISSION_TYPE.MISSION_GRADE:
                    break;
                default:
                    break;
            }
        }
        
        // Starts true and drops to false at the first uncleared mission. Null slots are skipped,
        // so a set with only null slots leaves the bonus true.
        m_GatherBonus = true;
        for ( int i = 0; i < m_MissionCount; i++ )
        {
            cCurMission = m_CurrentMissionList[ i ];

            if ( cCurMission == null )
                continue;

            if( !cCurMission.m_IsClear )
            {
                m_GatherBonus = false;
                break;
            }
        }
    }
}
