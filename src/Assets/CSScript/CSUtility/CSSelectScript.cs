/*
 * Keeps the player's current choices as static state shared across the game. These are the angel,
 * bikini, scene and swim ring, each with stat values, plus the referee, the photo attribute and
 * rank, and a stored scene group object. Because every field is static, any script reads and
 * writes the same instances without needing this component in a scene. SetSelectData fills in
 * stats from the database singleton for whichever types are already chosen, so the type fields
 * must be set before it is called.
 */
using UnityEngine;

public class CSSelectScript : MonoBehaviour
{
    /// <summary>
    /// 主角
    /// </summary>
    public class CSSelectAngel
    {
        /// <summary>
        /// 主角類型
        /// </summary>
        public CSGlobalDefineScript.ANGEL_TYPE m_AngelType;

        /// <summary>
        /// Angle的萌點
        /// </summary>
        public int m_AngelMoeValue;

        /// <summary>
        /// 主角的性感值
        /// </summary>
        public int m_AngelSexyValue;
    }

    /// <summary>
    /// 主角
    /// </summary>
    public static CSSelectAngel m_SelectAngel = new CSSelectAngel();

    /// <summary>
    /// 比基尼
    /// </summary>
    public class CSSelectBikini
    {
        /// <summary>
        /// 比基尼類型
        /// </summary>
        public CSGlobalDefineScript.BIKINI_TYPE m_BikiniType;
		
        /// <summary>
        /// 比基尼的萌點
        /// </summary>
        public int m_BikiniMoeValue;

        /// <summary>
        /// 比基尼的性感值
        /// </summary>
        public int m_BikiniSexyValue;
		
        /// <summary>
        /// 比基尼的藝術值
        /// </summary>
        public int m_BikiniArtValue;

        /// <summary>
        /// 比基尼的創意值
        /// </summary>
        public int m_BikiniCreativeValue;
    }

    /// <summary>
    /// 比基尼
    /// </summary>
    public static CSSelectBikini m_SelectBikini = new CSSelectBikini();

	
    /// <summary>
    /// 島嶼
    /// </summary>
    public class CSSelectScene
	{
        /// <summary>
        /// 場景類型
        /// </summary>
        public CSGlobalDefineScript.SCENE_TYPE m_SceneType = CSGlobalDefineScript.SCENE_TYPE.SCENE_SEA;

        /// <summary>
        /// 場景進度
        /// </summary>
        public int m_SceneLevel = 1;

        /// <summary>
        /// 場景的萌點
        /// </summary>
        public int m_SceneMoeValue;

        /// <summary>
        /// 場景的性感值
        /// </summary>
        public int m_SceneSexyValue;
		
        /// <summary>
        /// 場景的藝術值
        /// </summary>
        public int m_SceneArtValue;

        /// <summary>
        /// 場景的創意值
        /// </summary>
        public int m_SceneCreativeValue;
    }

    /// <summary>
    /// 場景
    /// </summary>
    public static CSSelectScene m_SelectScene = new CSSelectScene();

	
    /// <summary>
    /// 游泳圈
    /// </summary>
    public class CSSelectSwimring
	{
        /// <summary>
        /// 游泳圈
        /// </summary>
        public CSGlobalDefineScript.SWIMRING_TYPE m_SwimringType;

        /// <summary>
        /// 游泳圈的萌點
        /// </summary>
        public int m_SwimringMoeValue;

        /// <summary>
        /// 游泳圈的性感值
        /// </summary>
        public int m_SwimringSexyValue;
		
        /// <summary>
        /// 游泳圈的藝術值
        /// </summary>
        public int m_SwimringArtValue;

        /// <summary>
        /// 游泳圈的創意值
        /// </summary>
        public int m_SwimringCreativeValue;
    }

    /// <summary>
    /// 游泳圈
    /// </summary>
    public static CSSelectSwimring m_SelectSwimring = new CSSelectSwimring();

    /// <summary>
    /// 裁判
    /// </summary>
    protected static CSGlobalDefineScript.REFEREE_TYPE m_RefereeType = CSGlobalDefineScript.REFEREE_TYPE.REFEREE_LULUFAN;

    /// <summary>
    /// 裁判
    /// </summary>
    public static CSGlobalDefineScript.REFEREE_TYPE SelectReferee
    {
        get
        {
            return m_RefereeType;
        }
        // Any REFEREE_TYPE value is accepted and stored unchanged; until it is set, the field
        // initializer's default is returned.
        set
        {
            m_RefereeType = value;
        }
    }

    /// <summary>
    /// 攝影主題
    /// </summary>
    public static CSGlobalDefineScript.ATTRIBUTE_TYPE m_SelectPhotoAttribute = CSGlobalDefineScript.ATTRIBUTE_TYPE.MAX;

    /// <summary>
    /// 照片修圖等級
    /// </summary>
    public static CSGlobalDefineScript.PHOTORANK_TYPE m_SelectPhotoRank = CSGlobalDefineScript.PHOTORANK_TYPE.MAX;

    /// <summary>
    /// 由requirement呼叫，將除性感以外的數值存入select供modifier與recovery修改
    /// </summary>
    public static void SetSelectData()
    {
        //載入Bikini的數值
        CSDataBaseScript.CSBikiniData tempBikiniData = CSDataBaseScript.GetInstance().GetBikiniData(m_SelectBikini.m_BikiniType);
        // A null lookup leaves the four bikini values as they were, so values from an earlier
        // selection remain if the current type has no record.
        if (tempBikiniData != null)
        {
            // Art, creative, moe and sexy values are copied from the record, so later changes to
            // the selection leave the database record untouched.
            m_SelectBikini.m_BikiniArtValue = tempBikiniData.m_BikiniArtValue;
            m_SelectBikini.m_BikiniCreativeValue = tempBikiniData.m_BikiniCreativeValue;
            m_SelectBikini.m_BikiniMoeValue = tempBikiniData.m_BikiniMoeValue;
            m_SelectBikini.m_BikiniSexyValue = tempBikiniData.m_BikiniSexyValue;
        }

        //載入Angel的數值
        CSDataBaseScript.CSAngelData tempAngelData = CSDataBaseScript.GetInstance().GetAngelData(m_SelectAngel.m_AngelType);
        // Angel records supply only moe and sexy values here; the angel selection has no art or
        // creative fields.
        if (tempAngelData != null)
        {
            m_SelectAngel.m_AngelMoeValue = tempAngelData.m_AngelMoeValue;
            m_SelectAngel.m_AngelSexyValue = tempAngelData.m_AngelSexyValue;
        }

        //載入SwimringData的數值
        CSDataBaseScript.CSSwimringData tempSwimringData = CSDataBaseScript.GetInstance().GetSwimringData(m_SelectSwimring.m_SwimringType);
        // As with the bikini, a null swim ring record keeps the previous four values.
        if (tempSwimringData != null)
        {
            m_SelectSwimring.m_SwimringArtValue = tempSwimringData.m_SwimringArtValue;
            m_SelectSwimring.m_SwimringCreativeValue = tempSwimringData.m_SwimringCreativeValue;
            m_SelectSwimring.m_SwimringMoeValue = tempSwimringData.m_SwimringMoeValue;
            m_SelectSwimring.m_SwimringSexyValue = tempSwimringData.m_SwimringSexyValue;
        }

        //載入SceneData的數值
        CSDataBaseScript.CSSceneData tempSceneData = CSDataBaseScript.GetInstance().GetSceneData(m_SelectScene.m_SceneType);
        // For the scene, the lookup only decides whether the values are touched. When a record is
        // found, all four scene values are set to zero and none of its fields are read. When it is
        // null, they stay unchanged. Scene type and level are never modified here.
        if (tempSceneData != null)
        {
            m_SelectScene.m_SceneArtValue = 0;
            m_SelectScene.m_SceneCreativeValue = 0;
            m_SelectScene.m_SceneMoeValue = 0;
            m_SelectScene.m_SceneSexyValue = 0;
        }
    }

    /// <summary>
    /// 備份遊行貼圖或場景
    /// </summary>
    public static GameObject m_SelectSceneGroup;
}
