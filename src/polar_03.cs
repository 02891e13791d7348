/*
 * Radius 5·sin 6α·cos(α/3), drawn by the form over one turn.
 */
using System;

namespace FractalMaker
{
	public class polar_03 : IPolar
	{
		public polar_03()
		{
		}

		public float GetRadius(float alpha)
		{
			return 5 * (float)( Math.Sin(alpha * 6) * Math.Cos(alpha / 3) ) ;
		}
	}
}
