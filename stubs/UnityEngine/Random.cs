// Stand-in for UnityEngine's Random (Unity 4 API): Range over ints (max exclusive) and floats (max inclusive).
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_Rng = new System.Random();

		public static int Range(int min, int max) => min < max ? s_Rng.Next(min, max) : min;
		public static float Range(float min, float max) => min + (max - min) * (float)(s_Rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));
	}
}
