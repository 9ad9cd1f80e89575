/*
 * Shows a rating of one to three stars. SetRank shows the first star, the first two, or every
 * sprite in m_RankStar, and hides the rest. Initial applies the rank, pops the object from half
 * size to full with a 0.75-second bouncing scale, and fades each shown star from transparent to
 * white.
 */
using UnityEngine;
using Holoville.HOTween;


public class CSRankStarScript : MonoBehaviour 
{
    public UISprite[] m_RankStar = null;


    private void StarFadeIn( UISprite _sprite )
    {
        // Kills any tween still running on the sprite first, so an earlier fade does not run
        // alongside the new one.
        Holoville.HOTween.HOTween.Kill(_sprite);

        _sprite.color = new Color( 1, 1, 1, 0 );
        CSFunctionScript.ColorTo(_sprite, Color.white, 0.75f, Holoville.HOTween.EaseType.EaseOutSine, null, 0);
    }

    private void Initial( CSGlobalDefineScript.STARRNAK_TYPE _rank )
    {
        SetRank(_rank);

        // The same applies to the scale tween on this transform, so repeated calls restart from
        // half size.
        Holoville.HOTween.HOTween.Kill(this.transform);
        this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        CSFunctionScript.LocalScaleTo( this.transform, Vector3.one, 0.75f, Holoville.HOTween.EaseType.EaseOutBounce, null, 0.0f );

		switch ( _rank )
		{
		case CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR:
			{
				for ( int i=0; i<m_RankStar.Length;i++ ) 
				{
					StarFadeIn( m_RankStar[i] );
				}
			}
			break;

		// The two- and one-star cases use fixed slots, so RANK_2STAR needs at least two sprites.
		case CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR:
			{
				StarFadeIn( m_RankStar[0] );
				StarFadeIn( m_RankStar[1] );
			}
			break;

		case CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR:
			{
				StarFadeIn( m_RankStar[0] );
			}
			break;
		}
        
    }


    private void Disable()
    {
        this.gameObject.SetActiveRecursively(false);
    }

    private void FadeOutFinish()
    {
        this.gameObject.SetActiveRecursively(false);
    }

    private void SetRank( CSGlobalDefineScript.STARRNAK_TYPE _rank )
    {
        // All stars are hidden first, so a rank outside the three cases leaves every star hidden.
        for( int i=0; i<m_RankStar.Length;i++ )
        {
            m_RankStar[i].gameObject.SetActiveRecursively( false );
        }

        switch ( _rank )
        { 
            case CSGlobalDefineScript.STARRNAK_TYPE.RANK_3STAR:
                {
                    for ( int i=0; i<m_RankStar.Length;i++ ) 
                    {
                        m_RankStar[i].gameObject.SetActiveRecursively( true );
                    }
                }
                break;

            case CSGlobalDefineScript.STARRNAK_TYPE.RANK_2STAR:
                {
                    m_RankStar[0].gameObject.SetActiveRecursively( true );
                    m_RankStar[1].gameObject.SetActiveRecursively( true );
                }
                break;

            case CSGlobalDefineScript.STARRNAK_TYPE.RANK_1STAR:
                {
                    m_RankStar[0].gameObject.SetActiveRecursively( true );
                }
                break;
        }
    }



}
