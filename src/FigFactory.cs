/*
 * Turns the program's figures into bitmaps while moving a caller-supplied ProgressBar. Two
 * overloads visit every pixel and map it to a complex point around the image centre. One colours
 * that point through Render by its escape count under an IGenerater, and the other by its
 * truncated distance from an ILine. A third overload traces an IPolar curve with GDI+ lines,
 * CreateSnowFlakeBitmap refines a triangle by splitting its edges before drawing it, and
 * CreateLedBitmap enlarges a source bitmap into cells of a destination bitmap. The byte-writing
 * methods work only between LockBits and UnlockBits.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace FractalMaker
{
	/// <summary>
	/// 分形图片工厂类
	/// </summary>
	public abstract class FigFactory
	{
		/// <summary>
		/// Escape threshold on the squared magnitude, so a point escapes once |c| reaches about
		/// 3.16e6.
		/// </summary>
		static public float RRMAX = 10000000000000f;

		/// <summary>
		/// Escape-time render: each pixel is coloured by how many gen.Next steps ran before the
		/// step limit or escape.
		/// </summary>
		static public unsafe Bitmap CreateBitmap(IGenerater gen, Render render, int nMaxGen, int nWidth, int nHeight, ProgressBar prog)
		{
			Bitmap destBitmap = new Bitmap(nWidth, nHeight);
			prog.Minimum = 0;
			// One progress step per pixel, matching the PerformStep in the inner loop.
			prog.Maximum = nWidth * nHeight;
			prog.Value = prog.Minimum;
			prog.Step = 1;

			Complex c = new Complex(0, 0);
			// Format24bppRgb stores each pixel as blue, green, red bytes, hence the write order
			// below; Stride may include row padding, so rows are addressed by Stride, not Width*3.
			BitmapData destData = destBitmap.LockBits(new Rectangle(0, 0, destBitmap.Width, destBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			int destStride = destData.Stride;
			IntPtr destScan0 = destData.Scan0;

			int cx = destBitmap.Width / 2;
			int cy = destBitmap.Height / 2;

			byte *dest = (byte *)(void *)destScan0;

			for(int y = 0; y < destBitmap.Height; y++)
			{
				for(int x=0; x < destBitmap.Width; x++)
				{
					// With 0.06 units per pixel, a 376-pixel-wide box gives cx=188, so Re runs
					// from -11.28 at x=0 to 11.22 at x=375; Im grows downward as bitmap y does.
					c.Re = (x - cx) * 0.06f;	//x轴范围÷(2*cx)
					c.Im = (y - cy) * 0.06f;	//y轴范围÷(2*cy)
					int n = 0;
					// n ends in 1..nMaxGen+1: a point already at or past RRMAX exits with n=1, and
					// one that never escapes gets nMaxGen calls to Next and exits with nMaxGen+1
					// (101 for the form's 100).
					while( n++ < nMaxGen && c.SquaredMagnitude < RRMAX )
					{
						c = gen.Next(c);
					}
					// With Render(5,10,10,5,16,10) and n=101: blue=(16*101+10)%255=96, green=250,
					// red=5.
					dest[ destStride * y + x * 3     ] = render.GetBlue(n);
					dest[ destStride * y + x * 3 + 1 ] = render.GetGreen(n);
					dest[ destStride * y + x * 3 + 2 ] = render.GetRed(n);
					prog.PerformStep();
				}
			}

			// Unlocking writes the pixel bytes back so the bitmap can be drawn.
			destBitmap.UnlockBits(destData);
			return destBitmap;
		}

		/// <summary>
		/// Distance render: equal integer distances from the curve share a colour; scale is complex
		/// units per pixel.
		/// </summary>
		static public unsafe Bitmap CreateBitmap(ILine line, Render render, int nWidth, int nHeight, float scale, ProgressBar prog)
		{
			Bitmap destBitmap = new Bitmap(nWidth, nHeight);
			prog.Minimum = 0;
			prog.Maximum = nWidth * nHeight;
			prog.Value = prog.Minimum;
			prog.Step = 1;

			Complex c = new Complex(0, 0);
			BitmapData destData = destBitmap.LockBits(new Rectangle(0, 0, destBitmap.Width, destBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			int destStride = destData.Stride;
			IntPtr destScan0 = destData.Scan0;

			int cx = destBitmap.Width / 2;
			int cy = destBitmap.Height / 2;

			byte *dest = (byte *)(void *)destScan0;

			for(int y = 0; y < destBitmap.Height; y++)
			{
				for(int x=0; x < destBitmap.Width; x++)
				{
					c.Re = (x - cx) * scale;	//x轴范围÷(2*cx)
					c.Im = (y - cy) * scale;	//y轴范围÷(2*cy)
					// Truncation: Line_01 at c=(2,0) gives |4-3.5|=0.5, so n=0.
					int n = (int)line.Distance(c);
					dest[ destStride * y + x * 3     ] = render.GetBlue(n);
					dest[ destStride * y + x * 3 + 1 ] = render.GetGreen(n);
					dest[ destStride * y + x * 3 + 2 ] = render.GetRed(n);
					prog.PerformStep();
				}
			}

			destBitmap.UnlockBits(destData);
			return destBitmap;
		}


		static public Bitmap CreateBitmap(IPolar f, float startAlpha, float endAlpha, int nWidth, int nHeight, ProgressBar prog)
		{
			Bitmap destBitmap = new Bitmap(nWidth, nHeight);
			prog.Minimum = 0;
			// Steps are 0.01, so range*100 approximates the step count; 0 to 2π gives 628.
			prog.Maximum =(int)((endAlpha - startAlpha) * 100);
			prog.Value = prog.Minimum;
			prog.Step = 1;

			Graphics g=Graphics.FromImage(destBitmap);
			g.FillRectangle(Brushes.Black,0,0,nWidth,nHeight);

			int cx = destBitmap.Width / 2;
			int cy = destBitmap.Height / 2;
			float mx = 0;
			float my = 0;
			Color[] colors={Color.Red,Color.Orange,Color.Yellow,Color.Green,Color.Blue,Color.Purple};
			Pen p=new Pen(Color.Red);
			for(float i = startAlpha; i < endAlpha;i+=0.01f)
			{
				// 25 pixels per radius unit; y is subtracted from cy so angles turn
				// counterclockwise on screen, and a negative radius lands opposite the centre.
				float r = f.GetRadius(i) * 25;
				float x = (float)(r * Math.Cos(i)+cx);
				float y = (float)(cy - r * Math.Sin(i));
				// The first point has no predecessor, so the first segment has zero length; the
				// exact float match works because i starts as startAlpha.
				if(i==startAlpha)
				{
					mx=x;
					my=y;
				}
				g.DrawLine(p,mx,my,x,y);
				mx=x;
				my=y;
				// The colour set here applies to the next segment and changes every π/2; i=1.6
				// gives (int)1.0186=1, Orange, and 0..2π uses only the first four colours.
				p.Color=colors[(int)(i*2.0/Math.PI)%6];
				prog.PerformStep();
			}
			g.Dispose();
			return destBitmap;
		}

		/// <summary>
		/// Starts from a triangle inscribed in a circle of radius radius0 around (cx,cy), replaces
		/// every edge by four, generation times, then draws the closed outline black on white; a
		/// negative generation returns null.
		/// </summary>
		static public Bitmap CreateSnowFlakeBitmap(int cx, int cy, int radius0, int generation, int nWidth, int nHeight, ProgressBar prog)
		{
			if(generation < 0)
				return null;

			PointF[] pv = new PointF[3];
			for(int i=0;i<pv.Length;i++)
			{
				// Vertices at 0, 120 and 240 degrees, running clockwise on screen because y points
				// down.
				double alpha = 2 * Math.PI * i / pv.Length;
				pv[i].X = (float)(cx + radius0 * Math.Cos(alpha));//该点的x坐标值
				pv[i].Y = (float)(cy + radius0 * Math.Sin(alpha));//该点的y坐标值
			}

			for(int k=0;k < generation ;k++)
			{
				// The bar is rescaled each generation to that generation's edge count.
				prog.Minimum = 0;
				prog.Maximum = pv.Length;
				prog.Step = 1;

				// Each edge A→B adds A, its one-third point, an apex and its two-thirds point, so
				// k generations give 3·4^k points (768 for the form's 4).
				PointF[] pv2 = new PointF[pv.Length*4];
				for(int i=0;i<pv.Length;i++)
				{
					float ax=pv[i].X;
					float ay=pv[i].Y;
					float bx,by;

					// The last vertex pairs with the first, keeping the outline closed.
					if(i==pv.Length-1)
					{
						bx=pv[0].X;//该点的x坐标值
						by=pv[0].Y;//该点的y坐标值
					}
					else
					{
						bx=pv[i+1].X;//该点的x坐标值
						by=pv[i+1].Y;//该点的y坐标值
					}
					pv2[i*4]=pv[i];
					pv2[i*4+1].X = ax + (bx - ax) / 3;
					pv2[i*4+1].Y = ay + (by - ay) / 3;
					// The apex is the midpoint pushed along (by-ay, ax-bx) by √3/6 of the edge
					// length, the height of an equilateral triangle on the middle third; for the
					// starting vertex order this points away from the centre.
					pv2[i*4+2].X = (ax + bx) / 2 +  (float)(Math.Sqrt(3) / 6) * (by - ay);
					pv2[i*4+2].Y = (ay + by) / 2 + (float)(Math.Sqrt(3) /6) * (ax - bx);
					pv2[i*4+3].X = ax + (bx - ax) * 2 / 3;
					pv2[i*4+3].Y = ay + (by - ay) * 2 / 3;
					prog.PerformStep();
				}
				pv = pv2;
			}
			Bitmap bitmap = new Bitmap(nWidth, nHeight);
			Graphics g = Graphics.FromImage(bitmap);
			g.FillRectangle(Brushes.White,0,0,bitmap.Width,bitmap.Height);
			g.DrawPolygon(Pens.Black, pv);
			return bitmap;
		}
		/// <summary>
		/// Each source pixel becomes a cellsize square every cellsize+celldistance pixels, with
		/// source (srcX,srcY) at the destination's top-left.
		/// </summary>
		static public unsafe void CreateLedBitmap(Bitmap srcBitmap, Bitmap destBitmap, bool drawGrid, int srcX, int srcY, int cellsize, int celldistance)
		{
			BitmapData destData = destBitmap.LockBits(new Rectangle(0, 0, destBitmap.Width, destBitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			int destStride = destData.Stride;
			BitmapData srcData = srcBitmap.LockBits(new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			int srcStride = srcData.Stride;//设定每行字符字节数
			int x1;
			int y1;
			byte *dest = (byte *)(void *)destData.Scan0;
			byte *src = (byte *)(void *)srcData.Scan0;

			// A negative offset shifts the image right or down: srcX=-10 with pitch 8 puts source
			// x=0 at destination x=80.
			int startSrcY = Math.Max(0, srcY);
			int startSrcX = Math.Max(0, srcX);
			for (int y = startSrcY; y < srcBitmap.Height; y++)
			{
				for (int x = startSrcX; x < srcBitmap.Width; x++)
				{
					int startDestY = (cellsize + celldistance) * (y - srcY);//当前行在显示器中所在位置y坐标计算
					int endDestY = startDestY + cellsize;//求在显示屏上该像素点到y轴最近间距
					int startDestX = (cellsize + celldistance) * (x - srcX);//显示器当前列所在x轴位置坐标计算
					int endDestX = startDestX + cellsize;//显示器当前列要显示像素x值到x轴最近间距计算
					// Cells are clipped at the right and bottom edges, though the outer loops
					// still visit every source pixel.
					for(y1=startDestY; y1 < endDestY &&y1 < destBitmap.Height; y1++)//这两句是对所选像素到显示屏上像素进行复制
					{
						for(x1=startDestX; x1 < endDestX && x1 < destBitmap.Width; x1++)
						{
							dest[ destStride * y1 + x1 * 3     ] = src[ srcStride * y + x * 3     ];
							dest[ destStride * y1 + x1 * 3 + 1 ] = src[ srcStride * y + x * 3 + 1 ];
							dest[ destStride * y1 + x1 * 3 + 2 ] = src[ srcStride * y + x * 3 + 2 ];
						}
					}

				}
			}
			// Lines start at cellsize and repeat every cellsize+celldistance, so with 7 and 1 they
			// fill each one-pixel gap (7, 15, 23...), alternating gray 128 and 192.
			if(drawGrid)
			{
				int cell = cellsize + celldistance;
				for(y1 =cellsize; y1 < destBitmap.Height; y1 += cell)
				{
					for(x1 = 0; x1 < destBitmap.Width; x1 += 2)
					{
						dest[ destStride * y1 + x1 * 3     ] = 128;
						dest[ destStride * y1 + x1 * 3 + 1 ] = 128;
						dest[ destStride * y1 + x1 * 3 + 2 ] = 128;
						dest[ destStride * y1 + x1 * 3 + 3 ] = 192;
						dest[ destStride * y1 + x1 * 3 + 4 ] = 192;
						dest[ destStride * y1 + x1 * 3 + 5 ] = 192;

					}
				}
				for(x1 =cellsize; x1 < destBitmap.Width; x1 += cell)
				{
					for(y1 = 0; y1 < destBitmap.Height; y1 += 2)
					{
						dest[ destStride * y1 + x1 * 3     ] = 128;
						dest[ destStride * y1 + x1 * 3 + 1 ] = 128;
						dest[ destStride * y1 + x1 * 3 + 2 ] = 128;
						dest[ destStride * (y1 + 1) + x1 * 3     ] = 192;
						dest[ destStride * (y1 + 1) + x1 * 3 + 1 ] = 192;
						dest[ destStride * (y1 + 1) + x1 * 3 + 2 ] = 192;

					}
				}
			}

			// Both locks last through the grid pass, which still writes through dest.
			srcBitmap.UnlockBits(srcData);//解锁
			destBitmap.UnlockBits(destData);//解锁

		}
	}
}
