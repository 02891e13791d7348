/*
 * Linear spiral radius 0.05α, about 0.314 at 2π.
 */
namespace FractalMaker
{
	public class polar_02 : IPolar
	{
		public polar_02()
		{
		}

		public float GetRadius(float alpha)
		{
			return 0.05f*alpha;
		}
	}
}
