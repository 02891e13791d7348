/*
 * Radius is the length of (5cos α, 3sin α): 5 at α=0, 3 at α=π/2.
 */
using System;

namespace FractalMaker
{
	public class polarEllipse : IPolar
	{
		public polarEllipse()
		{
		}

		public float GetRadius(float alpha)
		{
			double x = 5 * Math.Cos(alpha);
			double y = 3 * Math.Sin(alpha);

			return (float)Math.Sqrt( x*x + y*y );
		}
	}
}
