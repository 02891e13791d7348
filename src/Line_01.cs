/*
 * Curve where |c|² equals 3·sin 2θ + 3.5·cos 10θ·cos 8θ; Distance returns the absolute gap, and
 * OnLine always returns false.
 */
using System;

namespace FractalMaker
{
	public class Line_01 : ILine
	{
		public Line_01()
		{
		}

		#region ILine 成员

		public bool OnLine(Complex c)
		{
			return false;
		}

		public float Distance(Complex c)
		{
			float phase = c.Phase;
			double r = 3* Math.Sin(2*phase)+3.5 * Math.Cos(10*phase)*Math.Cos(8*phase);
			return Math.Abs( c.SquaredMagnitude - (float)r );
		}

		#endregion
	}
}
