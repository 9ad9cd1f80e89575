// Stand-in for UnityEngine's Vector2 (Unity 4 API): a pair of floats, as the game uses it.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => string.Format("({0:F1}, {1:F1})", x, y);
	}
}
