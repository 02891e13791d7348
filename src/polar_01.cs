/*
 * Rose-like radius 3·sin α + 3.5·cos 10α·cos 8α, which can be negative.
 */
using System;

namespace FractalMaker
{
	public class Polar_01 : IPolar
	{
		public Polar_01()
		{
		}

		public float GetRadius(float alpha)
		{
			double r = 3* Math.Sin(alpha)+3.5 * Math.Cos(10*alpha)*Math.Cos(8*alpha);
			return (float)r;
		}
	}
}
