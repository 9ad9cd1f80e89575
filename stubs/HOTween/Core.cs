// Stand-in for Holoville HOTween 1.x's Holoville.HOTween.Core namespace: the TweenDelegate.TweenCallback delegate type.
namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
