/*
 * Quadratic map c² + (7.02+2.12i); zero steps to 7.02+2.12i.
 */
namespace FractalMaker
{
	/// <summary>
	/// 生成器2
	/// </summary>
	public class Gen_02 : IGenerater
	{
		public Gen_02()
		{
		}

		public Complex Next( Complex c )
		{
			return c * c + new Complex(7.02f, 2.12f);
		}
	}
}
