/*
 * Each pickup or hazard on the slide gets its behaviour from this component. Start finds the
 * player's CSBuffScript and builds a skin from a prefab; for GOLD, the skin is picked by the
 * selected referee's preferred attribute. A CSObstacleSubColliderScript on the skin points back
 * here and forwards contacts to OnCollision, which routes them by the other collider's layer. On
 * the magnet layer, gold is pulled toward the magnet by a coroutine. On the player layer, the
 * tutorial, magnet and buff checks run first, then the combo reset for hazards, then a per-type
 * handler that adds a buff and destroys the object.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("SlidingAngel/CSObstacleScript")]
public class CSObstacleScript : MonoBehaviour
{
	/// <summary>
	/// Unity stores enum fields in scenes and prefabs as their integer values, so inserting or
	/// reordering members shifts the type of every placed obstacle after that point.
	/// </summary>
	public enum OBSTACLE_TYPE
	{
		NONE,

		// item
		GOLD,
		DOUBLE_SCORE,
		MAGNET,
		WING,
		BUBBLE,
		ROCKET,

		// obstacle
		OCTOPUS,
		JELLYFISH,
		TORTOISE,
		CROCODILE,
		SEABALL,
		STELE,
		UFOLIGHT,
		ICE,

		TURORIAL,
	}
	/// <summary>
	/// The prefab instantiated as the visible and colliding part; for GOLD, Initialize replaces it
	/// with one of the four attribute skins. If it ends up null, no skin and no sub-collider are
	/// created here.
	/// </summary>
	public GameObject			m_skinPrefab;
	public OBSTACLE_TYPE		m_type;

	public GameObject	m_creativeSkinPrefab;
	public GameObject	m_artSkinPrefab;
	public GameObject	m_moeSkinPrefab;
	public GameObject	m_sexySkinPrefab;

	/// <summary>
	/// These three tutorial fields are filled in by CSObstacleSpawnScript and passed to
	/// CSHUDScript.TutorialHint when the player touches a TURORIAL object.
	/// </summary>
	public float										m_tutorialTime;
	public CSTutorialHintScript.UI_POINTER				m_tutorialPointer;
	public string										m_tutorailHint = string.Empty;
	
	/// <summary>
	/// Found on the object tagged GamePlayer in Start and left null if there is none;
	/// HandlePlayerCollision and every buff handler call through it.
	/// </summary>
	CSBuffScript										m_buffScript;
	
	void Start ()
	{
		GameObject player = GameObject.FindGameObjectWithTag( "GamePlayer" );
		if( player )
		{
			m_buffScript = player.GetComponent< CSBuffScript >();
		}
		
		// The player lookup runs before Initialize so the buff component is in place before a
		// sub-collider can report a contact.
		Initialize ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( m_type == OBSTACLE_TYPE.GOLD )
		{
			// Spins gold at 200 degrees per second about its own up axis, e.g. about 3.3 degrees
			// per frame at 60 fps.
			transform.Rotate( 0f, 200.0f * Time.deltaTime, 0f );
		}
	}
	
	void Initialize ()
	{
		if( m_type == OBSTACLE_TYPE.GOLD )
		{
			CSDataBaseScript.CSRefereeData refereeData = CSDataBaseScript.GetInstance().GetRefereeData( CSSelectScript.SelectReferee );
			// A preference outside these four cases leaves m_skinPrefab at its inspector value.
			switch( refereeData.m_Prefer )
			{
				case CSGlobalDefineScript.ATTRIBUTE_TYPE.CREATIVE:		m_skinPrefab = m_creativeSkinPrefab; break;
				case CSGlobalDefineScript.ATTRIBUTE_TYPE.ART:			m_skinPrefab = m_artSkinPrefab; break;
				case CSGlobalDefineScript.ATTRIBUTE_TYPE.MOE:			m_skinPrefab = m_moeSkinPrefab; break;
				case CSGlobalDefineScript.ATTRIBUTE_TYPE.SEXY:			m_skinPrefab = m_sexySkinPrefab; break;
			}
		}

		if( m_skinPrefab == null )
		{
			return;
		}

		// The skin is spawned at the obstacle's own pose, and the next lines parent it, so it
		// follows the bobbing tween applied to this transform.
		GameObject skin = Instantiate( m_skinPrefab, transform.position, transform.rotation ) as GameObject;
		if( skin )
		{
			skin.transform.parent = transform;
			CSObstacleSubColliderScript subCollider;

			// if render has mesh. then it's render object
			MeshFilter render = skin.GetComponentInChildren< MeshFilter >();
			if( render )
			{
				render.gameObject.layer = (int)CSGlobalDefineScript.GAMELAYER_TYPE.ITEMCOIILDE_LAYER;
				subCollider = render.gameObject.AddComponent< CSObstacleSubColliderScript >();
			}
			else // otherwise skin gonna be collider
			{
				skin.layer = (int)CSGlobalDefineScript.GAMELAYER_TYPE.ITEMCOIILDE_LAYER;
				subCollider = skin.AddComponent< CSObstacleSubColliderScript >();
			}
			// This back-reference is how collisions on the skin reach OnCollision.
			subCollider.m_parent = this;

			switch( m_type )
			{
				case OBSTACLE_TYPE.TURORIAL:
					// The tutorial trigger keeps its collider but hides the skin root's renderer.
					skin.renderer.enabled = false;
					break;

				case OBSTACLE_TYPE.DOUBLE_SCORE:
				case OBSTACLE_TYPE.MAGNET:
				case OBSTACLE_TYPE.WING:
				case OBSTACLE_TYPE.BUBBLE:
				case OBSTACLE_TYPE.ROCKET:
					// skin is reused to hold the glow effect returned by PlayEffect, which is then
					// set 0.3 up and unrotated in local space.
					skin = CSEffectManagerScript.PlayEffect( (int)CSGlobalDefineScript.EFFECT_TYPE.BUFF_GLOW, skin.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D );
					skin.transform.localPosition = new Vector3( 0.0f, 0.3f, 0.0f );
					skin.transform.localRotation = Quaternion.identity;
					// Bobs the whole obstacle by 0.5 along its starting up vector, relative to
					// where it is, over 1 second, yoyo-looping forever; e.g. an item at y=2 with
					// world-up orientation swings between 2 and 2.5. The random 0–1 s delay keeps
					// neighbouring items out of step.
					Holoville.HOTween.HOTween.To( 
						transform, 
						1f, 
						new Holoville.HOTween.TweenParms().Delay( Random.Range( 0f, 1f ) )
						.Prop( "position", transform.up * 0.5f, true )
						.Loops( -1, Holoville.HOTween.LoopType.Yoyo )
						.Ease( Holoville.HOTween.EaseType.Linear ));
					break;

				case OBSTACLE_TYPE.OCTOPUS:
				case OBSTACLE_TYPE.JELLYFISH:
				case OBSTACLE_TYPE.TORTOISE:
				case OBSTACLE_TYPE.CROCODILE:
					skin = CSEffectManagerScript.PlayEffect( (int)CSGlobalDefineScript.EFFECT_TYPE.OB_GLOW, skin.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D );
					skin.transform.localPosition = new Vector3( 0.0f, 0.3f, 0.0f );
					skin.transform.localRotation = Quaternion.identity;
					// Hazards use the same bob as buff items, but with the obstacle glow effect.
					float delay = Random.Range( 0f, 1f );
					Holoville.HOTween.HOTween.To( 
						transform, 
						1f, 
						new Holoville.HOTween.TweenParms().Delay( delay )
						.Prop( "position", transform.up * 0.5f, true )
						.Loops( -1, Holoville.HOTween.LoopType.Yoyo )
						.Ease( Holoville.HOTween.EaseType.Linear ));
					break;
			}
		}
	}

	/// <summary>
	/// source is this obstacle's own collider and other is what touched it; contacts on layers
	/// other than magnet and player are ignored.
	/// </summary>
	public void OnCollision( Collider other, Collider source )
	{	
		switch( other.gameObject.layer )
		{
			case (int)CSGlobalDefineScript.GAMELAYER_TYPE.MAGNETCOLLIDE_LAYER:
				HandleMagnetCollision( other, source );
				break;

			case (int)CSGlobalDefineScript.GAMELAYER_TYPE.PLAYERCOLLIDE_LAYER:
				HandlePlayerCollision( other, source );
				break;
		}
	}

	void HandleMagnetCollision( Collider other, Collider source )
	{
		// Only gold reacts to the magnet. Disabling source stops a second trigger while the
		// coroutine runs, and Kill stops any tween on this transform so it doesn't fight the pull.
		if( m_type == OBSTACLE_TYPE.GOLD )
		{
			source.enabled = false;
			Holoville.HOTween.HOTween.Kill( transform );
			OnGold( other, true );
		}
	}

	/// <summary>
	/// The order of checks matters: tutorial first, then magnet-owned gold, then disable, then buff
	/// immunity, then combo, then the per-type effect.
	/// </summary>
	void HandlePlayerCollision( Collider other, Collider source )
	{
		// for gameplay tutorial
		if( m_type == OBSTACLE_TYPE.TURORIAL )
		{
			// The tutorial hint fires once because its collider is switched off, and it skips
			// every buff and combo step below.
			source.enabled = false;
			CSHUDScript.TutorialHint( m_tutorialTime, m_tutorailHint, m_tutorialPointer );
			return;
		}

		// While the magnet buff is active, touching gold does nothing here and its collider stays
		// on, so the magnet-layer path collects it instead.
		if( m_buffScript.IsBuffExist( CSBuffScript.BUFF_TYPE.MAGNET ) &&
			m_type == OBSTACLE_TYPE.GOLD )
		{
			return;
		}

		// Disabling the collider before any effect keeps one obstacle from firing twice, and
		// killing the bob tween frees the transform for FlyAndDestroy or OnGold's own tween.
		source.enabled = false;
		Holoville.HOTween.HOTween.Kill( transform );

		// if buff exist ignore collision
		if( m_buffScript.CheckObstacleInvalid( m_type ) )
		{
			FlyAndDestroy( other );
			return;
		}

		// Hazards count a hit for the mission, zero the combo and hide the combo HUD; the four
		// buff items fall through untouched.
		switch( m_type )
		{
			case OBSTACLE_TYPE.OCTOPUS:
			case OBSTACLE_TYPE.JELLYFISH:
			case OBSTACLE_TYPE.TORTOISE:
			case OBSTACLE_TYPE.CROCODILE:
			case OBSTACLE_TYPE.SEABALL:
			case OBSTACLE_TYPE.STELE:
			case OBSTACLE_TYPE.UFOLIGHT:
			case OBSTACLE_TYPE.ICE:
				CSMissionScript.Instance.m_hitObstacleCount += 1;
				CSSaveDataScript.m_GameplayCombo = 0;
				CSAudioManager.PlaySound( (int)CSGlobalDefineScript.SOUND.BREAK_COMBO );
				CSHUDScript.DisableCombo();
				break;

			case OBSTACLE_TYPE.MAGNET:
			case OBSTACLE_TYPE.WING:
			case OBSTACLE_TYPE.BUBBLE:
			case OBSTACLE_TYPE.ROCKET:
				break;
		}

		switch( m_type )
		{
			case OBSTACLE_TYPE.GOLD:		OnGold( other ); break;
			case OBSTACLE_TYPE.DOUBLE_SCORE:OnDoubleScore( other ); break;
			case OBSTACLE_TYPE.MAGNET:		OnMagnet( other ); break;
			case OBSTACLE_TYPE.WING:		OnWing( other ); break;
			case OBSTACLE_TYPE.BUBBLE:		OnBubble( other ); break;
			case OBSTACLE_TYPE.ROCKET:		OnRocket( other ); break;
			case OBSTACLE_TYPE.OCTOPUS:		OnOctopus( other ); break;
			case OBSTACLE_TYPE.JELLYFISH:	OnJellyfish( other ); break;
			case OBSTACLE_TYPE.TORTOISE:	OnTortoise( other ); break;
			case OBSTACLE_TYPE.CROCODILE:	OnCrocodile( other ); break;
			case OBSTACLE_TYPE.SEABALL:		OnSeaBall( other ); break;
			case OBSTACLE_TYPE.STELE:		OnStele( other ); break;
			case OBSTACLE_TYPE.ICE:			OnIce( other ); break;
			case OBSTACLE_TYPE.UFOLIGHT:	OnUFOLight( other ); break;
		}
	}

	/// <summary>
	/// moveToOther selects the magnet path, which animates first and awards the coin at the end;
	/// the direct path awards at once and then plays a 0.5 s flight of 5 units up with a 900-degree
	/// spin before destroying itself.
	/// </summary>
	void OnGold( Collider other, bool moveToOther = false )
	{
		if( moveToOther )
		{
			StartCoroutine( SuckGold( other ) );
			return;
		}

		CSHUDScript.AddCoin();
		CSAudioManager.PlaySound( CSGlobalDefineScript.SOUND.COIN_SOUND, transform.position );
		GameObject effect = CSEffectManagerScript.PlayEffect( (int)CSGlobalDefineScript.EFFECT_TYPE.GETCOIN, other.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D );
		// The pickup effect spawns at the player and is cleaned up after one second.
		Destroy( effect, 1.0f );
		Holoville.HOTween.HOTween.To( 
			transform, 
			0.5f, 
			new Holoville.HOTween.TweenParms().AutoKill( true )
			.Prop( "position", transform.up * 5f, true )
			.Prop( "rotation", new Vector3( 0f, 900.0f, 0f ), true )
			.Ease( Holoville.HOTween.EaseType.Linear ).OnComplete( () => 
			{
				Destroy( this.gameObject );
			} ));
	}

	/// <summary>
	/// t grows by 4 per second, so the pull lasts about 0.25 s (roughly 15 frames at 60 fps). The
	/// target is re-read every frame, so the coin chases a moving player to one unit above them,
	/// and Vector3.Slerp curves the path instead of drawing a straight line.
	/// </summary>
	IEnumerator SuckGold( Collider other )
	{
		float t = 0.0f;
		Vector3 startPos = transform.position;
		while( t < 1.0f )
		{
			t += Time.deltaTime * 4f;
			// The clamp makes the last frame land exactly on the target before the loop exits.
			if( t > 1f ) t = 1f;
			transform.position = Vector3.Slerp( startPos, other.transform.position + Vector3.up, t );
			transform.Rotate( 0f, 1440.0f * Time.deltaTime, 0f );
			yield return 0;
		}

		CSHUDScript.AddCoin();
		CSAudioManager.PlaySound( CSGlobalDefineScript.SOUND.COIN_SOUND, transform.position );
		GameObject effect = CSEffectManagerScript.PlayEffect( (int)CSGlobalDefineScript.EFFECT_TYPE.GETCOIN, other.transform, CSEffectManagerScript.CAMERA_TYPE.CAMERA_3D );
		Destroy( effect, 1.0f );
		Destroy( gameObject );
	}

	void OnMagnet( Collider other )
	{
		// Unity defers Destroy to the end of the frame, so the buff call after it still runs; the
		// other handlers rely on the same order.
		Destroy( this.gameObject );
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.MAGNET, false );
	}

	void OnWing( Collider other )
	{
		Destroy( this.gameObject );
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.WING, false );
	}

	void OnBubble( Collider other )
	{
		Destroy( this.gameObject );
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.BUBBLE, false );
	}

	void OnDoubleScore( Collider other )
	{
		Destroy( this.gameObject );
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.DOUBLE_SCORE, false );
	}

	void OnOctopus( Collider other )
	{
		Destroy( this.gameObject );
		CSAudioManager.PlaySound( CSGlobalDefineScript.SOUND.ITEM_OCTOPUS, other.transform.position );
		// Octopus, jellyfish, tortoise and crocodile add the selected angel's bad-item voice to
		// the hazard's own sound.
		PlayAngelSoundWhenHitBadItem();
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.OCTOPUS, false );
	}

	void OnJellyfish( Collider other )
	{
		Destroy( this.gameObject );
		CSAudioManager.PlaySound( CSGlobalDefineScript.SOUND.ITEM_JELLYFISH, other.transform.position );
		PlayAngelSoundWhenHitBadItem();
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.JELLYFISH, false );
	}

	void OnTortoise( Collider other )
	{
		Destroy( this.gameObject );
		CSAudioManager.PlaySound( CSGlobalDefineScript.SOUND.ITEM_TORTOISESHELL, other.transform.position );
		PlayAngelSoundWhenHitBadItem();
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.TORTOISE, false );
	}

	void OnSeaBall( Collider other )
	{
		Destroy( this.gameObject );
		// Sea ball, stele, ice and UFO light play the angel-one scream instead of the per-angel
		// bad-item voice.
		CSAngelScript.PlayAngelSound( CSGlobalDefineScript.SOUND.ANGEL01_SCREAM );
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.SEABALL, false );
	}

	void OnStele( Collider other )
	{
		Destroy( this.gameObject );
		CSAngelScript.PlayAngelSound( CSGlobalDefineScript.SOUND.ANGEL01_SCREAM );
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.STELE, false );
	}

	void OnIce( Collider other )
	{
		Destroy( this.gameObject );
		CSAngelScript.PlayAngelSound( CSGlobalDefineScript.SOUND.ANGEL01_SCREAM );
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.ICE, false );
	}

	void OnUFOLight( Collider other )
	{
		Destroy( this.gameObject );
		CSAngelScript.PlayAngelSound( CSGlobalDefineScript.SOUND.ANGEL01_SCREAM );
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.UFOLIGHT, false );
	}
	
	void OnRocket( Collider other )
	{
		Destroy( this.gameObject );
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.ROCKET, false );
	}

	void OnCrocodile( Collider other )
	{
		Destroy( this.gameObject );
		CSAudioManager.PlaySound( CSGlobalDefineScript.SOUND.ITEM_TORTOISESHELL, other.transform.position  );
		PlayAngelSoundWhenHitBadItem();
		m_buffScript.AddBuff( CSBuffScript.BUFF_TYPE.CROCODILE, false );
	}

	void FlyAndDestroy( Collider other )
	{
		// An existing Rigidbody is reused, otherwise one is added. A push of 1000 along the
		// direction from the player to this obstacle, plus a 5000 spin about Y, throws it clear
		// before it is destroyed 0.5 s later.
		Rigidbody body = rigidbody;
		if( body == null ) body = gameObject.AddComponent<Rigidbody>();
		Vector3 force = transform.position - other.transform.position;
		body.AddForce( force.normalized * 1000.0f );
		body.AddTorque( 0f, 5000f, 0f );
		Destroy( gameObject, 0.5f );
	}
	
	void PlayAngelSoundWhenHitBadItem()
	{
		// Picks the voice clip for the selected angel; an angel type other than these three plays
		// nothing.
		if( CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_01 )
		{
			CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ANGEL01_BADITEM);
		}
		else if( CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_02 )
		{
			CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ANGEL02_BADITEM);
		}
		else if( CSSelectScript.m_SelectAngel.m_AngelType == CSGlobalDefineScript.ANGEL_TYPE.ANGEL_03 )
		{
			CSAudioManager.PlaySound((int)CSGlobalDefineScript.SOUND.ANGEL03_BADITEM);
		}
	}
}
