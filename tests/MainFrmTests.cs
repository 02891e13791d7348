/*
 * Each test builds a MainFrm, clicks one menu item or sets the scale box, and reads the picture
 * box image. Private controls are reached by reflection through Field. Drawing tests build the
 * expected bitmap directly with FigFactory and compare it to the window's image by sampling
 * pixels. The save tests run a polling timer while the save menu's modal dialog is open, and that
 * timer drives the dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FractalMaker;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FractalMaker.Tests
{
	/// <summary>
	/// 主窗口的每个菜单项和比例框各一个测试：像 Main 那样建窗口，像用户那样操作
	/// </summary>
	public class MainFrmTests
	{
		/// <summary>
		/// xUnit creates a new class instance for every test, so each test starts with a fresh
		/// window.
		/// </summary>
		MainFrm frm = new MainFrm();

		/// <summary>
		/// A misspelt name makes GetField return null, so the test fails with a
		/// NullReferenceException.
		/// </summary>
		T Field<T>(string name)
		{
			return (T)typeof(MainFrm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
		}

		/// <summary>
		/// PerformClick runs the handler synchronously, so the image read afterwards is the one
		/// that handler drew.
		/// </summary>
		Bitmap Click(string menu)
		{
			Field<MenuItem>(menu).PerformClick();
			return (Bitmap)Field<PictureBox>("pictureBox1").Image;
		}

		/// <summary>
		/// Read on every use, so expected bitmaps always match the box's current size.
		/// </summary>
		int Width { get { return Field<PictureBox>("pictureBox1").Width; } }
		int Height { get { return Field<PictureBox>("pictureBox1").Height; } }

		/// <summary>
		/// Checks only every third pixel in each direction; a 100×100 image is checked at 34×34 =
		/// 1156 points.
		/// </summary>
		static void AssertSame(Bitmap expected, Bitmap actual)
		{
			Assert.Equal(expected.Size, actual.Size);
			for(int y = 0; y < expected.Height; y += 3)
				for(int x = 0; x < expected.Width; x += 3)
					Assert.Equal(expected.GetPixel(x, y), actual.GetPixel(x, y));
		}

		[Fact]
		public void MainWindowStartsWithItsResources()
		{
			Assert.NotNull(Field<StatusBarPanel>("statusBarPanel1").Icon);
			Assert.Equal("文件", frm.Menu.MenuItems[0].Text);
		}

		[Fact]
		public void CreateFigDrawsGen01()
		{
			Bitmap expected = FigFactory.CreateBitmap(new Gen_01(), new Render(5,10,10,5, 16, 10), 100, Width, Height, new ProgressBar());
			Bitmap bmp = Click("mnCreateFig");
			AssertSame(expected, bmp);
			// 原点永不逃逸：n = 101，颜色按 255 取模
			Assert.Equal(Color.FromArgb(515 % 255, 1015 % 255, 1626 % 255), bmp.GetPixel(Width / 2, Height / 2));
		}

		[Fact]
		public void Fig2DrawsGen02()
		{
			Bitmap expected = FigFactory.CreateBitmap(new Gen_02(), new Render(5,10,10,5, 16, 10), 100, Width, Height, new ProgressBar());
			AssertSame(expected, Click("mnFig2"));
		}

		[Fact]
		public void FlowerLineDrawsLine01AtQuarterScale()
		{
			Bitmap expected = FigFactory.CreateBitmap(new Line_01(), new Render(3,10,10,5, 20, 10), Width, Height, 0.25f, new ProgressBar());
			Bitmap bmp = Click("mnFlowerLine");
			AssertSame(expected, bmp);
			// 原点的相位为 0，距离 3.5，n = 3
			Assert.Equal(Color.FromArgb(19, 35, 70), bmp.GetPixel(Width / 2, Height / 2));
		}

		[Fact]
		public void ScaleBoxRedrawsFlowerLine()
		{
			// No menu is clicked here, so changing Value alone must redraw the picture.
			Field<NumericUpDown>("nScale").Value = 100;
			Bitmap expected = FigFactory.CreateBitmap(new Line_01(), new Render(3,10,10,5, 20, 10), Width, Height, 0.1f, new ProgressBar());
			AssertSame(expected, (Bitmap)Field<PictureBox>("pictureBox1").Image);
		}

		[Fact]
		public void FlowerPolarDrawsPolar03InColoursOnBlack()
		{
			Bitmap bmp = Click("mnFlowerPolar");
			Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
			AssertSame(FigFactory.CreateBitmap(new polar_03(), 0, 2 * (float)Math.PI, Width, Height, new ProgressBar()), bmp);
			float r = new polar_03().GetRadius(0.5f) * 25;
			// Converts the curve's polar point to screen coordinates with y flipped about the
			// centre; a coloured pixel there shows the curve was drawn.
			Point p = new Point((int)Math.Round(r * Math.Cos(0.5) + Width / 2), (int)Math.Round(Height / 2 - r * Math.Sin(0.5)));
			Assert.NotEqual(Color.Black.ToArgb(), bmp.GetPixel(p.X, p.Y).ToArgb());
		}

		[Fact]
		public void SnowFlakeDrawsBlackOutlineOnWhite()
		{
			Bitmap bmp = Click("mnDrawSnowFlake");
			Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(Width / 2, Height / 2).ToArgb());
			AssertSame(FigFactory.CreateSnowFlakeBitmap(Width / 2, Height / 2, Width / 3, 4, Width, Height, new ProgressBar()), bmp);
			Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(Width / 2 + Width / 3, Height / 2).ToArgb());
		}

		[Fact]
		public void LedScreenDrawsCellsAndScrollsOnTick()
		{
			Bitmap bmp = Click("mnLedScreen");
			Assert.True(Field<Timer>("timer1").Enabled);
			Assert.Equal(Color.FromArgb(128, 128, 128), bmp.GetPixel(0, 7));
			Assert.Equal(Color.FromArgb(192, 192, 192), bmp.GetPixel(1, 7));
			// bmp is read again after the ticks and is expected to have changed in place, so the
			// before state must be a copy.
			Bitmap before = (Bitmap)bmp.Clone();
			// Invoking OnTick raises Tick at once, without waiting for the interval or a message
			// loop.
			MethodInfo tick = typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance);
			tick.Invoke(Field<Timer>("timer1"), new object[] { EventArgs.Empty });
			tick.Invoke(Field<Timer>("timer1"), new object[] { EventArgs.Empty });
			bool moved = false;
			// Samples each 8-pixel cell at offset 3 over 7 rows and 50 columns; each cell must now
			// show what the cell to its right showed before.
			for(int y = 0; y < 7 * 8; y += 8)
				for(int x = 0; x < 400; x += 8)
				{
					Assert.Equal(before.GetPixel(x + 8 + 3, y + 3), bmp.GetPixel(x + 3, y + 3));
					moved |= before.GetPixel(x + 3, y + 3) != bmp.GetPixel(x + 3, y + 3);
				}
			Assert.True(moved);
		}

		/// <summary>
		/// A modal dialog pumps messages, so this timer ticks while PerformClick is blocked; if the
		/// click shows nothing, no tick runs and shown stays false.
		/// </summary>
		bool Save(Action<Form> onDialog)
		{
			bool shown = false;
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				foreach(Form f in Application.OpenForms)
					if(f != frm && f.Visible && !shown)
					{
						// Set before onDialog so a later tick during the same dialog does nothing.
						shown = true;
						t.Stop();
						onDialog(f);
						return;
					}
			};
			t.Start();
			Field<MenuItem>("mnSave").PerformClick();
			t.Stop();
			return shown;
		}

		[Fact]
		public void SaveWithoutPictureShowsNoDialog()
		{
			Assert.False(Save(f => f.Close()));
		}

		[Fact]
		public void SaveWritesJpeg()
		{
			Click("mnDrawSnowFlake");
			string file = Path.Combine(Path.GetTempPath(), "fractalmaker-test.jpg");
			// Removes the output of an earlier run so that only this save can pass the check.
			File.Delete(file);
			Assert.True(Save(delegate(Form f)
			{
				// Writes the path into the dialog's empty combo box, then accepts as Enter would.
				foreach(Control c in f.Controls)
					if(c.GetType() == typeof(ComboBox) && c.Text == "")
						c.Text = file;
				f.AcceptButton.PerformClick();
			}));
			// Disposing releases the file lock Image.FromFile keeps.
			using(Image saved = Image.FromFile(file))
				Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, saved.RawFormat);
		}
	}
}
