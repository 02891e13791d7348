/*
 * These tests check the arithmetic, loop and snowflake rules that the figures depend on, calling
 * FigFactory and Complex directly without a window. A stub generator lets a test choose what each
 * iteration returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FractalMaker;
using Xunit;

namespace FractalMaker.Tests
{
	/// <summary>
	/// 各项功能所依赖的规则：复数运算、逃逸循环的上限、雪花的代数
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// Next returns whatever F gives, so a test decides whether a point escapes.
		/// </summary>
		class Gen : IGenerater
		{
			public Func<Complex, Complex> F;
			public Complex Next(Complex c) { return F(c); }
		}

		[Fact]
		public void ComplexArithmeticAndDivideByZero()
		{
			Complex a = new Complex(1, 2);
			Complex b = new Complex(3, -1);
			// (1+2i)(3−i) = 3 − i + 6i − 2i² = 5+5i.
			Assert.Equal("5+5i", (a * b).ToString());
			// Dividing by b must undo the multiplication.
			Assert.Equal("1+2i", (a * b / b).ToString());
			Assert.Equal("4+1i", (a + b).ToString());
			Assert.Equal("-2+3i", (a - b).ToString());
			Assert.Equal((float)Math.PI, new Complex(-1, 0).Phase);
			Assert.Throws<DivideByZeroException>(() => a / Complex.Zero);
			Assert.Throws<DivideByZeroException>(() => a / 0f);
		}

		[Fact]
		public void EscapeLoopStopsAtMaxGenOrOnEscape()
		{
			Render render = new Render(1, 0, 0, 0, 0, 0);
			// The identity step never escapes, so the count runs to the limit of 3.
			Bitmap stay = FigFactory.CreateBitmap(new Gen { F = c => c }, render, 3, 1, 1, new ProgressBar());
			Assert.Equal(4, stay.GetPixel(0, 0).R);
			// The first step jumps to 1e10, so the loop stops early.
			Bitmap escape = FigFactory.CreateBitmap(new Gen { F = c => new Complex(1e10f, 0) }, render, 3, 1, 1, new ProgressBar());
			Assert.Equal(2, escape.GetPixel(0, 0).R);
		}

		[Fact]
		public void SnowFlakeWithNegativeGenerationGivesNoBitmap()
		{
			Assert.Null(FigFactory.CreateSnowFlakeBitmap(50, 50, 30, -1, 100, 100, new ProgressBar()));
		}
	}
}
