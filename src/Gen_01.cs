/*
 * Maps c to 0.3·|c|²·(cos 3θ, sin 2θ·sin 5θ), θ being c's phase; (1,0) gives (0.3,0).
 */
using System;

namespace FractalMaker
{
	/// <summary>
	/// 生成器1
	/// </summary>
	public class Gen_01 : IGenerater
	{
		public Gen_01()
		{
		}

		public Complex Next( Complex c )
		{
			float phase = c.Phase;
			float sm = c.SquaredMagnitude;

			return new Complex( sm * (float)Math.Cos(phase * 3), 
				sm * (float)(Math.Sin(phase*2)*Math.Sin(phase*5))  )*0.3f;
		}
	}
}
