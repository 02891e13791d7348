/*
 * Shared types: a float complex value with arithmetic operators, the three interfaces the factory
 * draws from (an iteration step, a curve distance, a polar radius), and Render, which turns an
 * integer count into channel bytes by one linear formula per channel.
 */
using System;

namespace FractalMaker
{
	#region Generater
	/// <summary>
	/// 复数类
	/// </summary>
	public struct Complex
	{
		#region "Property"
		/// <summary>
		/// Used as x and y by the pixel mappings.
		/// </summary>
		public float Re;	//x 
		public float Im;	//y

		public static Complex Zero
		{
			get
			{
				return new Complex(0.0f, 0.0f);
			}
		}

		public float Magnitude //复数的模
		{
			get
			{
				return (float)(Math.Sqrt(Re*Re + Im*Im));
			}
		}

		/// <summary>
		/// Atan2 gives the angle in -π..π from the positive real axis.
		/// </summary>
		public float Phase //复数的相位。公角函数值
		{
			get
			{
				return (float)( Math.Atan2( Im, Re ));
			}
		}

		/// <summary>
		/// Skips the square root; the escape test compares it with RRMAX.
		/// </summary>
		public float SquaredMagnitude//求模方和
		{
			get
			{
				return Re * Re + Im * Im;
			}
		}
		#endregion
		
		#region "Constructor"
		public Complex( float re, float im )
		{
			Re = re;
			Im = im;
		}

		public Complex( Complex c )
		{
			Re = c.Re;
			Im = c.Im;
		}

		/// <summary>
		/// A negative Im prints its own minus sign, giving 1-2i, not 1+-2i.
		/// </summary>
		public override string ToString()
		{
			if (Im<0)
				return string.Format("{0}{1}i",Re, Im);
			else
				return string.Format("{0}+{1}i", Re, Im);
		}
		#endregion


		#region "Algorithm"

		public static Complex operator+ (Complex a, Complex b)
		{
			return new Complex(a.Re + b.Re, a.Im + b.Im);
		}

		/// <summary>
		/// A float operand shifts only the real part.
		/// </summary>
		public static Complex operator+ (Complex a, float b)
		{
			return new Complex(a.Re + b, a.Im );
		}

		public static Complex operator- (Complex a, Complex b)
		{
			return new Complex(a.Re - b.Re, a.Im - b.Im );
		}

		public static Complex operator- (Complex a, float b)
		{
			return new Complex(a.Re - b, a.Im );
		}

		public static Complex operator*(Complex a, Complex b)
		{
			return new Complex( a.Re * b.Re - a.Im * b.Im,	
				a.Re * b.Im + a.Im * b.Re );
		}

		public static Complex operator*(Complex a, float b)
		{
			return new Complex(a.Re * b,a.Im * b);
		}

		/// <summary>
		/// Multiplies by b's conjugate over |b|²: (1+i)/(1-i) gives z=2 and 0+1i; a zero divisor
		/// throws.
		/// </summary>
		public static Complex operator/(Complex a, Complex b)
		{
			float z = b.Re * b.Re + b.Im * b.Im;
			if (z ==0)
				throw new DivideByZeroException();

			return new Complex( ( ( a.Re * b.Re + a.Im * b.Im  ) / z),
				( a.Im * b.Re - a.Re * b.Im ) / z);
		}

		public static Complex operator/(Complex a, float b)
		{
			if (b == 0)
				throw new DivideByZeroException();

			return new Complex(a.Re / b, a.Im / b );
		}

		#endregion

	}
	

	/// <summary>
	/// 生成器接口
	/// </summary>
	public interface IGenerater
	{
		Complex Next( Complex c );
	}
	#endregion


	#region Line

	public interface ILine
	{
		bool OnLine(Complex c);
		float Distance(Complex c);
	}

	#endregion

	#region "Polar"

	/// <summary>
	/// 极坐标接口
	/// </summary>
	public interface IPolar
	{
		float GetRadius(float alpha);
	}

	#endregion

	#region "Render"

	/// <summary>
	/// Each channel is (n·A + B) mod 255 cast to byte, with A1/B1 red, A2/B2 green and A3/B3 blue;
	/// non-negative inputs yield 0..254.
	/// </summary>
	public class Render
	{
		public float A1;
		public float B1;
		public float A2;
		public float B2;
		public float A3;
		public float B3;

		public Render()
		{
		}

		public Render(float a1, float b1, float a2, float b2, float a3, float b3)
		{
			A1 = a1;
			B1 = b1;
			A2 = a2;
			B2 = b2;
			A3 = a3;
			B3 = b3;
		}

		public byte GetRed(int n)
		{
			return (byte)((n*A1+B1) % 255);
		}
		public byte GetGreen(int n)
		{
			return (byte)((n * A2 + B2) % 255);
		}
		public byte GetBlue(int n)
		{
			return (byte)((n * A3 + B3) % 255);
		}
	}

	#endregion

}
