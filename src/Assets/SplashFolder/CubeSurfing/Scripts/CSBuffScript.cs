/*
 * Tracks timed effects on the player's sliding character, keyed by BUFF_TYPE. AddBuff creates or
 * refreshes a BuffStatus holding a duration and speed factor, cancels conflicting buffs, and
 * applies sounds, attached models, effects, HUD changes and physics. Update counts every status
 * down each frame and hands expired types to RemoveBuff, which destroys the spawned objects and
 * undoes the type's HUD, drag, blur and swim-ring changes. Three dictionaries share this state,
 * and query methods such as GetSpeedFactor and CheckObstacleInvalid read it. Start must have
 * cached the sliding script, angel script and angel transform before AddBuff runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class CSBuffScript : MonoBehaviour
{
    /// <summary>
    /// Keys for all three dictionaries, so each type has at most one active status, one model and
    /// one list of effects at a time.
    /// </summary>
    public enum BUFF_TYPE
    {
        MAGNET,
        WING,
        BUBBLE,
        ROCKET,
        DOUBLE_SCORE,
        OCTOPUS,
        JELLYFISH,
        TORTOISE,
        CROCODILE,
        SEABALL,
        STELE,
        UFOLIGHT,
        ICE,
    }

    /// <summary>
    /// Per-type countdown: remaining seconds, the speed factor reported by GetSpeedFactor, and
    /// whether the player activated it from an item.
    /// </summary>
    private class BuffStatus
    {
        public BUFF_TYPE m_type;
        /// <summary>
        /// Seconds left. PositiveInfinity is skipped by UpdateBuff and would never expire.
        /// </summary>
        public float     m_time;
        /// <summary>
        /// 1 is neutral, above 1 speeds up, below 1 slows down, and 0 is used for the hit types.
        /// </summary>
        public float     m_factor;
        /// <summary>
        /// Set only by AddBuff when fromItem is true. Reset clears it.
        /// </summary>
        public bool      m_user;

        public BuffStatus(BUFF_TYPE type)
        {
            Initialize(type);
        }

        public void Reset(BUFF_TYPE type)
        {
            Initialize(type);
        }

        private void Initialize(BUFF_TYPE type)
        {
            // A type with no case keeps time 0 and factor 1, so it expires on its first UpdateBuff
            // tick.
            float time   = 0.0f;
            float factor = 1.0f;
            
            switch (type)
            {
            case BUFF_TYPE.MAGNET:   time = 5.0f; factor = 1.0f; break;
            case BUFF_TYPE.WING:     time = 5.0f; factor = 1.5f; break;
            case BUFF_TYPE.BUBBLE:   time = 5.0f; factor = 1.0f; break;
            case BUFF_TYPE.ROCKET:   time = 5.0f; factor = 2.0f; break;
            case BUFF_TYPE.DOUBLE_SCORE: time = 10.0f; factor = 1.0f; break;
            case BUFF_TYPE.OCTOPUS:  time = 5.0f; factor = 1.0f; break;
            case BUFF_TYPE.JELLYFISH:time = 5.0f; factor = 1.0f; break;
            case BUFF_TYPE.TORTOISE: time = 8.0f; factor = 0.5f; break;
            case BUFF_TYPE.CROCODILE:time = 1.5f; factor = 0.0f; break;
            case BUFF_TYPE.SEABALL:  time = 1.0f; factor = 0.0f; break;
            case BUFF_TYPE.STELE:    time = 1.0f; factor = 0.0f; break;
            case BUFF_TYPE.ICE:      time = 1.0f; factor = 0.0f; break;
            case BUFF_TYPE.UFOLIGHT: time = 1.0f; factor = 0.0f; break;
            }
                
            m_type   = type;
            m_time   = time;
            m_factor = factor;
            m_user   = false;
        }

        /// <summary>
        /// Returns false once time runs out and clamps it to 0. For example, 5 s at a deltaTime of
        /// 0.02 lasts about 250 frames.
        /// </summary>
        public bool UpdateBuff()
        {
            if (m_time != float.PositiveInfinity)
            {
                m_time -= Time.deltaTime;
                if (m_time <= 0.0f)
                {
                    m_time = 0.0f;
                    return false;
                }
            }
            return true;
        }
    }

    public GameObject m_magnetCollider;
    public GameObject m_magnetModel;
    public GameObject m_rocketModel;
    public GameObject m_tortoiseModel;
    public GameObject m_wingModel;

    private CSSlidingScript m_slidingScript;
    private CSAngelScript   m_angelScript;
    private Transform       m_angel;

    /// <summary>
    /// Active statuses. A key here is what every query method treats as "buff active".
    /// </summary>
    private Dictionary<BUFF_TYPE, BuffStatus> m_buffs = new Dictionary<BUFF_TYPE, BuffStatus>();
    /// <summary>
    /// Effect instances created by ShowBuffEffect and ShowSpeedLine, destroyed when their type is
    /// removed.
    /// </summary>
    private Dictionary<BUFF_TYPE, List<GameObject>> m_buffEffects = new Dictionary<BUFF_TYPE, List<GameObject>>();
    /// <summary>
    /// One attached model per type. RemoveBuff deletes the entry so that the next AddBuff of that
    /// type can add again.
    /// </summary>
    private Dictionary<BUFF_TYPE, GameObject> m_buffObjects       = new Dictionary<BUFF_TYPE, GameObject>();

    /// <summary>
    /// The collider stays off until a magnet buff turns it on. The cached components and angel
    /// transform are used throughout AddBuff.
    /// </summary>
    private void Start()
    {
        if (m_magnetCollider)
        {
            m_magnetCollider.SetActiveRecursively(false);
        }
        m_slidingScript = GetComponentInChildren<CSSlidingScript>();
        m_angelScript   = GetComponentInChildren<CSAngelScript>();
        m_angel         = m_slidingScript.m_Angel;
    }

    private void Update()
    {
        if (m_buffs.Count == 0) return;

        // Expired types are collected first because RemoveBuff changes m_buffs, and a dictionary
        // can't be changed while it is being enumerated.
        List<BUFF_TYPE> removeList = new List<BUFF_TYPE>();
        foreach (KeyValuePair<BUFF_TYPE, BuffStatus> pair in m_buffs)
        {
            if (!pair.Value.UpdateBuff())
            {
                removeList.Add(pair.Key);
            }
        }

        foreach (BUFF_TYPE type in removeList)
        {
            RemoveBuff(type);
        }
    }

    /// <summary>
    /// Returns true when the buff was applied or refreshed and false when it was rejected. fromItem
    /// marks a buff the player used from an item, which gets 8 s and counts toward item-use
    /// missions.
    /// </summary>
    public bool AddBuff(BUFF_TYPE type, bool fromItem = false)
    {
        if (m_buffs.ContainsKey(type))
        {
            // An active octopus is dropped and then re-added from scratch below, so its ink spray
            // replays. Other types are refreshed in place.
            if (type == BUFF_TYPE.OCTOPUS)
            {
                m_buffs.Remove(type);
            }
            else
            {
                // An item buff can't be refreshed by another item, and a pickup can't refresh it
                // while more than 5 s remain. For example, an item wing with 6 s left rejects a
                // pickup, but with 4 s left the pickup resets it to the default 5 s and clears
                // m_user.
                if (fromItem && m_buffs[type].m_user)
                {
                    return false;
                }
                else if (m_buffs[type].m_user && m_buffs[type].m_time > 5.0f)
                {
                    return false;
                }
                
                // A refresh restores the default duration and factor and returns without replaying
                // sounds, models or effects.
                m_buffs[type].Reset(type);
                if (fromItem)
                {
                    m_buffs[type].m_time = 8.0f;
                    m_buffs[type].m_user = true;
                }
                return true;
            }
        }

        // While a rocket is active, only magnet, bubble and double score can be added. Wing and
        // every hit type are rejected.
        if (IsBuffExist(BUFF_TYPE.ROCKET) && type != BUFF_TYPE.MAGNET && type != BUFF_TYPE.BUBBLE && type != BUFF_TYPE.DOUBLE_SCORE)
        {
            return false;
        }

        // Conflicting buffs are cancelled before this one is added.
        RemoveExcludedBuff(type);

        //添加获得道具的数量
        if (fromItem)
        {
            CSSaveDataScript.m_GameplayUseItem = true;
            switch(type)
            {
            case BUFF_TYPE.WING:
                ++CSMissionScript.Instance.m_wingUseCount;
                break;
            case BUFF_TYPE.BUBBLE:
                ++CSMissionScript.Instance.m_bubbleUseCount;
                break;
            case BUFF_TYPE.MAGNET:
                ++CSMissionScript.Instance.m_magneticUseCount;
                break;
            }
        }
        else
        {
            // Pickups of the four power-ups count toward m_getItemCount. Hits and double score
            // don't.
            switch(type)
            {
            case BUFF_TYPE.MAGNET:
            case BUFF_TYPE.WING:
            case BUFF_TYPE.BUBBLE:
            case BUFF_TYPE.ROCKET:
                ++CSMissionScript.Instance.m_getItemCount;
                break;
            }
        }

        // Add can't collide here, because the key is either absent or the octopus entry was just
        // removed.
        m_buffs.Add(type, new BuffStatus(type));
        switch (type)
        {
        case BUFF_TYPE.MAGNET: 
        case BUFF_TYPE.WING:
        case BUFF_TYPE.BUBBLE:
            if (fromItem) 
            {
                m_buffs[type].m_time = 8.0f;
                m_buffs[type].m_user = true;
            }
            break;
        case BUFF_TYPE.OCTOPUS:
        case BUFF_TYPE.JELLYFISH:
        case BUFF_TYPE.TORTOISE:
            // With this swim ring the harmful durations are halved. For example, tortoise goes
            // from 8 s to 4 s and octopus from 5 s to 2.5 s.
            if (m_slidingScript.m_hasSwimRing && CSSelectScript.m_SelectSwimring.m_SwimringType == CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_08)
                m_buffs[type].m_time /= 2.0f;
            break;
        }
        // Applies the type's visible and physical start effects. Refreshes never reach this point.
        switch (type)
        {
        case BUFF_TYPE.BUBBLE:
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ITEM_BUBBLE);
            CSAngelScript.PlayAngelGoodItemSound();
            ShowBuffEffect(type, CSGlobalDefineScript.EFFECT_TYPE.BALL, new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 0, 0), new Vector3(0.7f, 0.6f, 0.7f));
            break;
        case BUFF_TYPE.MAGNET:
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ITEM_MAGNET);
            CSAngelScript.PlayAngelGoodItemSound();
            if (m_magnetModel)
            {
                GameObject obj = Instantiate(m_magnetModel, m_angel.position, m_angel.rotation) as GameObject;
                m_buffObjects.Add(type, obj);
                obj.transform.parent        = m_angelScript.Body.transform.GetChildByEquals("Circle_Target");
                obj.transform.localPosition = new Vector3(0, 1.0f, 0);
                obj.transform.localScale    = new Vector3(0.5f, 0.5f, 0.5f);
                // Spins the magnet model 360 degrees per second with no end (Loops -1,
                // incremental).
                HOTween.To(obj.transform, 1.0f, new TweenParms().Prop("rotation", new Vector3(0, 360, 0), true).Loops(-1, LoopType.Incremental).Ease(EaseType.Linear));
            }
            if (m_magnetCollider)
            {
                // Active for the buff's lifetime. RemoveBuff and RemoveAllBuff switch it off
                // again.
                m_magnetCollider.SetActiveRecursively(true);
            }
            break;
        case BUFF_TYPE.WING:
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ITEM_WING);
            CSAngelScript.PlayAngelGoodItemSound();
            ShowSpeedLine(type);
            ShowBuffEffect(type, CSGlobalDefineScript.EFFECT_TYPE.SPEEDUP, new Vector3(0, 0.5f, 0.7f), Quaternion.Euler(0, 180, 0), new Vector3(1, 1, 1));
			// With swim rings 09, 11, 12 or 13 the current pose is kept. Other rings use
			// SWIM_RING_SPEED, and no ring uses SPEED.
			if(m_slidingScript.m_hasSwimRing){
				switch(CSSelectScript.m_SelectSwimring.m_SwimringType) {
				case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_09:
				case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_11:
				case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_12:
				case CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_13:
					break;
				default:
					m_angelScript.PlaySlidingPose(CSAngelScript.SLIDING_POSE.SWIM_RING_SPEED, true);
					break;
				}
			}else{
            	m_angelScript.PlaySlidingPose(CSAngelScript.SLIDING_POSE.SPEED, true);
			}
            if (m_wingModel)
            {
                GameObject obj = Instantiate(m_wingModel, m_angel.position, m_angel.rotation) as GameObject;
                m_buffObjects.Add(type, obj);
                obj.transform.parent        = m_angelScript.Body.transform.GetChildByEquals("Bip001 Spine2");
                obj.transform.localPosition = new Vector3(-0.1f, -0.2f, 0);
                obj.transform.localRotation = Quaternion.Euler(300, 90, 0);
            }
            // A one-time forward push in local z when the buff starts. The rocket uses 50 instead
            // of 25.
            rigidbody.AddRelativeForce(0, 0, 25, ForceMode.Acceleration);
            break;
        case BUFF_TYPE.OCTOPUS:
            CSHUDScript.SprayInk();
            break;
        case BUFF_TYPE.ROCKET:
            CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ITEM_ROCKET);
            CSAngelScript.PlayAngelGoodItemSound();
            if (m_rocketModel)
            {
                GameObject obj = Instantiate(m_rocketModel, m_angel.position, m_angel.rotation) as GameObject;
                m_buffObjects.Add(type, obj);
                
                obj.transform.parent        = m_angelScript.Body.transform.GetChildByEquals("Bip001 Footsteps");
                obj.transform.localPosition = new Vector3(0, -0.2f, -0.1f);

                // The smoke is parented to the rocket model, so destroying the model in RemoveBuff
                // also removes it.
                GameObject effectObj = CSEffectManagerScript.PlayEffect((int)CSGlobalDefineScript.EFFECT_TYPE.ROCKETSMOKE, obj.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
                effectObj.transform.localPosition = Vector3.zero;
                effectObj.transform.localRotation = Quaternion.Euler(90.0f, 0, 0);
				// Hidden while the rocket lasts. RemoveBuff for ROCKET shows it again.
				m_slidingScript.HideSwimRing();
            }
            ShowSpeedLine(type);
            ShowBuffEffect(type, CSGlobalDefineScript.EFFECT_TYPE.SPEEDUP, new Vector3(0, 0.5f, 0.7f), Quaternion.Euler(0, 180, 0), new Vector3(1, 1, 1));
            rigidbody.AddRelativeForce(0, 0, 50, ForceMode.Acceleration);
            m_angelScript.PlaySlidingPose(CSAngelScript.SLIDING_POSE.ROCKET, true);
            break;
        case BUFF_TYPE.JELLYFISH:
            // Inverts the HUD controls, and IsControlReverse reports true while this buff is
            // active.
            CSHUDScript.InverseOnOff(true);
            ShowBuffEffect(type, CSGlobalDefineScript.EFFECT_TYPE.HITJELLYFISH, new Vector3(-0.2f, 1f, -0.2f), Quaternion.Euler(0, 0, 0), new Vector3(1, 1, 1));
            break;
        case BUFF_TYPE.TORTOISE:
            CSHUDScript.SlowDownOnOff(true);
            if (m_tortoiseModel)
            {
                GameObject obj = Instantiate(m_tortoiseModel, m_angel.position, m_angel.rotation) as GameObject;
                m_buffObjects.Add(type, obj);

                obj.transform.parent        = m_angelScript.Body.transform.GetChildByEquals("Bip001 Spine2");
                obj.transform.localPosition = new Vector3(0.15f, 0.2f, 0);
                obj.transform.localRotation = Quaternion.Euler(0, 270, 180);
                obj.transform.localScale    = new Vector3(0.7f, 0.7f, 0.7f);
				// Hidden while the tortoise lasts. RemoveBuff for TORTOISE shows it again.
				m_slidingScript.HideSwimRing();
            }
            break;
        case BUFF_TYPE.CROCODILE:
            m_angelScript.PlaySlidingPose(CSAngelScript.SLIDING_POSE.HIT_CROCODILE, true);
            m_angelScript.PlayQueuedSlidingPose(CSAngelScript.SLIDING_POSE.HIT_CROCODILE_N);
            // With a swim ring the hit costs the ring. Without one, a coin effect is shown
            // instead.
            if (m_slidingScript.m_hasSwimRing)
            {
                m_slidingScript.TakeOffSwimRing();
            }
            else
            {
                ShowBuffEffect(type, CSGlobalDefineScript.EFFECT_TYPE.COIN, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0), new Vector3(1, 1, 1));
            }
            
            CSHUDScript.SlowDownOnOff(true);
            // Drag 1 slows the body during the hit. RemoveBuff puts it back to 0.
            rigidbody.drag = 1.0f;
            break;
        case BUFF_TYPE.SEABALL:
        case BUFF_TYPE.STELE:
        case BUFF_TYPE.UFOLIGHT:
        case BUFF_TYPE.ICE:
            switch (type)
            {
                case BUFF_TYPE.SEABALL:
                case BUFF_TYPE.STELE:
                    ShowBuffEffect(type, CSGlobalDefineScript.EFFECT_TYPE.BIRD, new Vector3(0, 1, 0), Quaternion.Euler(0, 0, 0), new Vector3(1, 1, 1));
                    break;
                case BUFF_TYPE.ICE:
                    ShowBuffEffect(type, CSGlobalDefineScript.EFFECT_TYPE.BIGICE, new Vector3(0, 0f, 0), Quaternion.Euler(0, 0, 0), new Vector3(1, 1, 1));
                    break;
                case BUFF_TYPE.UFOLIGHT:
                    ShowBuffEffect(type, CSGlobalDefineScript.EFFECT_TYPE.UFOLIGHT, new Vector3(0, 0f, 0), Quaternion.Euler(0, 0, 0), new Vector3(1, 1, 1));
                    break;
            }
            
            CSHUDScript.SlowDownOnOff(true);
            // Spins the angel three full turns, relative to its current rotation, over 1 s with an
            // overshoot ease.
            HOTween.To(m_angel, 1.0f, new TweenParms().AutoKill(true).Prop("localRotation", new Vector3(0, 360.0f * 3, 0), true).Ease(EaseType.EaseOutBack));
            rigidbody.drag = 1.0f;
            break;
        }

        return true;
    }

    /// <summary>
    /// Does nothing if the type isn't active. Otherwise it destroys the type's effects and model,
    /// then reverses what AddBuff set for that type.
    /// </summary>
    public void RemoveBuff(BUFF_TYPE type)
    {
        if (!m_buffs.ContainsKey(type))
        {
            return;
        }

        m_buffs.Remove(type);
        if (m_buffEffects.ContainsKey(type))
        {
            foreach (GameObject obj in m_buffEffects[type])
            {
                Destroy(obj);
            }
            m_buffEffects.Remove(type);
        }
        if (m_buffObjects.ContainsKey(type))
        {
            Destroy(m_buffObjects[type]);
            m_buffObjects.Remove(type);
        }
        switch (type)
        {
        case BUFF_TYPE.MAGNET:
            if (m_magnetCollider)
            {
                m_magnetCollider.SetActiveRecursively(false);
            }
            break;
        case BUFF_TYPE.JELLYFISH:
            CSHUDScript.InverseOnOff(false);
            break;
        case BUFF_TYPE.TORTOISE:
            // Restores the swim ring hidden by AddBuff for TORTOISE or ROCKET.
            m_slidingScript.ShowSwimRing();
            CSHUDScript.SlowDownOnOff(false);
            break;
        case BUFF_TYPE.CROCODILE:
        case BUFF_TYPE.SEABALL:
        case BUFF_TYPE.STELE:
        case BUFF_TYPE.UFOLIGHT:
        case BUFF_TYPE.ICE:
            CSHUDScript.SlowDownOnOff(false);
            if (rigidbody)
            {
                rigidbody.drag = 0.0f;
            }
            break;
        case BUFF_TYPE.ROCKET:
            m_slidingScript.ShowSwimRing();
            // Stops the radial blur started by ShowSpeedLine for WING and ROCKET.
            CSPostProcessScript.StopRadialBlur();
            break;
        case BUFF_TYPE.WING:
            CSPostProcessScript.StopRadialBlur();
            break;
        }
    }

    /// <summary>
    /// Destroys every effect and model and clears all three dictionaries. Unlike RemoveBuff, it
    /// only resets the magnet collider and leaves HUD inversion or slow-down, drag, blur and swim
    /// ring as they are.
    /// </summary>
    public void RemoveAllBuff()
    {
        foreach (KeyValuePair<BUFF_TYPE, List<GameObject>> pair in m_buffEffects)
        {
            foreach (GameObject obj in pair.Value)
            {
                Destroy(obj);
            }
        }

        foreach (KeyValuePair<BUFF_TYPE, GameObject> pair in m_buffObjects)
        {
            Destroy(pair.Value);
        }

        m_buffEffects.Clear();
        m_buffObjects.Clear();
        m_buffs.Clear();

        m_magnetCollider.SetActiveRecursively(false);
    }

    /// <summary>
    /// Bubble clears every hit type. Rocket clears wing and every hit type. Wing clears the hits
    /// except jellyfish. Each hit except jellyfish clears wing. Magnet, double score and jellyfish
    /// cancel nothing.
    /// </summary>
    private void RemoveExcludedBuff(BUFF_TYPE type)
    {
        switch (type)
        {
        case BUFF_TYPE.BUBBLE:
            RemoveBuff(BUFF_TYPE.OCTOPUS);
            RemoveBuff(BUFF_TYPE.TORTOISE);
            RemoveBuff(BUFF_TYPE.JELLYFISH);
            RemoveBuff(BUFF_TYPE.CROCODILE);
            RemoveBuff(BUFF_TYPE.SEABALL);
            RemoveBuff(BUFF_TYPE.STELE);
            RemoveBuff(BUFF_TYPE.ICE);
            RemoveBuff(BUFF_TYPE.UFOLIGHT);
            break;
        case BUFF_TYPE.ROCKET:
            RemoveBuff(BUFF_TYPE.WING);
            RemoveBuff(BUFF_TYPE.OCTOPUS);
            RemoveBuff(BUFF_TYPE.TORTOISE);
            RemoveBuff(BUFF_TYPE.JELLYFISH);
            RemoveBuff(BUFF_TYPE.CROCODILE);
            RemoveBuff(BUFF_TYPE.SEABALL);
            RemoveBuff(BUFF_TYPE.STELE);
            RemoveBuff(BUFF_TYPE.ICE);
            RemoveBuff(BUFF_TYPE.UFOLIGHT);
            break;
        case BUFF_TYPE.WING:
            RemoveBuff(BUFF_TYPE.OCTOPUS);
            RemoveBuff(BUFF_TYPE.TORTOISE);
            RemoveBuff(BUFF_TYPE.CROCODILE);
            RemoveBuff(BUFF_TYPE.SEABALL);
            RemoveBuff(BUFF_TYPE.STELE);
            RemoveBuff(BUFF_TYPE.ICE);
            RemoveBuff(BUFF_TYPE.UFOLIGHT);
            break;
        case BUFF_TYPE.OCTOPUS:
        case BUFF_TYPE.TORTOISE:
        case BUFF_TYPE.CROCODILE:
        case BUFF_TYPE.SEABALL:
        case BUFF_TYPE.STELE:
        case BUFF_TYPE.UFOLIGHT:
        case BUFF_TYPE.ICE:
            RemoveBuff(BUFF_TYPE.WING);
            break;
        }
    }

    public bool IsBuffExist(BUFF_TYPE type)
    {
        return m_buffs.ContainsKey(type);
    }

    /// <summary>
    /// True only for a buff activated from an item, not one picked up.
    /// </summary>
    public bool IsUserBuffExist(BUFF_TYPE type)
    {
        return m_buffs.ContainsKey(type) && m_buffs[type].m_user;
    }

    public bool IsControlReverse()
    {
        return IsBuffExist(BUFF_TYPE.JELLYFISH);
    }

    /// <summary>
    /// Returns true when the current state cancels the given obstacle. An item wing blocks only the
    /// tortoise, a rocket or bubble blocks all eight listed types, and swim rings 05, 06 and 07
    /// block the octopus, jellyfish and tortoise respectively. Every other obstacle type returns
    /// false.
    /// </summary>
    public bool CheckObstacleInvalid(CSObstacleScript.OBSTACLE_TYPE type)
    {
        switch (type)
        {
        case CSObstacleScript.OBSTACLE_TYPE.OCTOPUS:
        case CSObstacleScript.OBSTACLE_TYPE.JELLYFISH:
        case CSObstacleScript.OBSTACLE_TYPE.TORTOISE:
        case CSObstacleScript.OBSTACLE_TYPE.CROCODILE:
        case CSObstacleScript.OBSTACLE_TYPE.SEABALL:
        case CSObstacleScript.OBSTACLE_TYPE.STELE:
        case CSObstacleScript.OBSTACLE_TYPE.UFOLIGHT:
        case CSObstacleScript.OBSTACLE_TYPE.ICE:
            if (type == CSObstacleScript.OBSTACLE_TYPE.TORTOISE && IsUserBuffExist(BUFF_TYPE.WING))
            {
                return true;
            }

            if (IsBuffExist(BUFF_TYPE.ROCKET) || IsBuffExist(BUFF_TYPE.BUBBLE))
            {
                return true;
            }

            if(m_slidingScript.m_hasSwimRing)
            {
                //鱼眼时可以躲避章鱼
                if(CSSelectScript.m_SelectSwimring.m_SwimringType == CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_05
					&& type == CSObstacleScript.OBSTACLE_TYPE.OCTOPUS)
                {
                    return true;
                }

                //水母泳圈可以躲避水母
                if(CSSelectScript.m_SelectSwimring.m_SwimringType == CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_06
					&& type == CSObstacleScript.OBSTACLE_TYPE.JELLYFISH)
                {
                    return true;
                }

                //鸭子泳圈可以躲避乌龟
                if(CSSelectScript.m_SelectSwimring.m_SwimringType == CSGlobalDefineScript.SWIMRING_TYPE.SWIMRING_07
					&& type == CSObstacleScript.OBSTACLE_TYPE.TORTOISE)
                {
                    return true;
                }
            }

            break;
        }

        return false;
    }

    /// <summary>
    /// Pose changes are locked while a speed buff or any hit buff except tortoise, octopus and
    /// jellyfish is active.
    /// </summary>
    public bool CannotChangePose()
    {
        return IsBuffExist(BUFF_TYPE.WING) 
            || IsBuffExist(BUFF_TYPE.ROCKET) 
            || IsBuffExist(BUFF_TYPE.CROCODILE)
            || IsBuffExist(BUFF_TYPE.SEABALL)
            || IsBuffExist(BUFF_TYPE.STELE)
            || IsBuffExist(BUFF_TYPE.ICE)
            || IsBuffExist(BUFF_TYPE.UFOLIGHT);
    }

    public bool IsSpeedUp()
    {
        return IsBuffExist(BUFF_TYPE.WING) || IsBuffExist(BUFF_TYPE.ROCKET);
    }

    /// <summary>
    /// The first active type in this order sets the factor. For example, a tortoise alone gives 0.5
    /// and no listed buff gives 1. Magnet, bubble, double score, octopus and jellyfish never affect
    /// speed.
    /// </summary>
    public float GetSpeedFactor()
    {
        BUFF_TYPE[] typeArray = new BUFF_TYPE[]
        {
            BUFF_TYPE.ROCKET, BUFF_TYPE.WING, BUFF_TYPE.TORTOISE, BUFF_TYPE.CROCODILE,
            BUFF_TYPE.SEABALL, BUFF_TYPE.STELE, BUFF_TYPE.ICE, BUFF_TYPE.UFOLIGHT,
        };

        foreach (BUFF_TYPE type in typeArray)
        {
            if (m_buffs.ContainsKey(type))
            {
                return m_buffs[type].m_factor;
            }
        }
        return 1.0f;
    }

    /// <summary>
    /// Plays the effect under the sliding object, applies the local transform, and records it so
    /// RemoveBuff can destroy it with its type.
    /// </summary>
    private void ShowBuffEffect(BUFF_TYPE type, CSGlobalDefineScript.EFFECT_TYPE index, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        GameObject obj = CSEffectManagerScript.PlayEffect((int)index, m_slidingScript.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
        obj.transform.localPosition = localPosition;
        obj.transform.localRotation = localRotation;
        obj.transform.localScale    = localScale;

        if (!m_buffEffects.ContainsKey(type))
        {
            m_buffEffects.Add(type, new List<GameObject>());
        }
        m_buffEffects[type].Add(obj);
    }

    /// <summary>
    /// Attaches a speed-line effect 20 units behind the main camera and starts the radial blur. If
    /// no object is tagged MainCamera, neither the effect nor the blur happens.
    /// </summary>
    private void ShowSpeedLine(BUFF_TYPE type)
    {
        GameObject mainObj = GameObject.FindGameObjectWithTag("MainCamera");
        if (mainObj)
        {
            GameObject obj = CSEffectManagerScript.PlayEffect((int)CSGlobalDefineScript.EFFECT_TYPE.SPEEDLINE, mainObj.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D);
            obj.transform.localPosition = new Vector3(0, 0, -20);
            obj.transform.localRotation = Quaternion.identity;

            if (!m_buffEffects.ContainsKey(type))
            {
                m_buffEffects.Add(type, new List<GameObject>());
            }
            m_buffEffects[type].Add(obj);

            CSPostProcessScript.RadialBlur(1.5f, 1f);
        }
    }
}
