/*
 * Main window whose figure menu items ask FigFactory for a bitmap sized to pictureBox1 and show
 * it, with progressBar1 tracking the work. The scale spinner re-renders the line figure at its own
 * scale. The LED demo draws a text bitmap once and then scrolls it on timer ticks through m_SrcX.
 * Save writes the shown image as JPEG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace FractalMaker
{
	/// <summary>
	/// 程序主窗口
	/// </summary>
	public class MainFrm : Form
	{
		private PictureBox pictureBox1;
		private MainMenu mainMenu1;
		private MenuItem menuItem1;
		private MenuItem mnCreateFig;
		private ProgressBar progressBar1;
		private MenuItem mnFig2;

		private MenuItem mnFlowerLine;
		private MenuItem mnFlowerPolar;
		private MenuItem mnDrawSnowFlake;
		private Label label1;
		private MenuItem mnLedScreen;
		private System.Windows.Forms.Timer timer1;
		private StatusBar statusBar1;
		private StatusBarPanel statusBarPanel1;
		private StatusBarPanel statusBarPanel2;
		private NumericUpDown nScale;
		private MenuItem menuItem2;
		private MenuItem mnSave;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Left source column of the scrolling LED view, advanced once per tick.
		/// </summary>
		private int m_SrcX = 0;
		/// <summary>
		/// Created on the first LED click and reused by later clicks and ticks.
		/// </summary>
		private Bitmap m_LedSrc;
		private Bitmap m_LedScreen;

		#region "Constructor"

		public MainFrm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainFrm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnCreateFig = new System.Windows.Forms.MenuItem();
			this.mnFig2 = new System.Windows.Forms.MenuItem();
			this.mnFlowerLine = new System.Windows.Forms.MenuItem();
			this.mnFlowerPolar = new System.Windows.Forms.MenuItem();
			this.mnDrawSnowFlake = new System.Windows.Forms.MenuItem();
			this.mnLedScreen = new System.Windows.Forms.MenuItem();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.nScale = new System.Windows.Forms.NumericUpDown();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnSave = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nScale)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Location = new System.Drawing.Point(32, 48);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(376, 248);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnCreateFig,
																					  this.mnFig2,
																					  this.mnFlowerLine,
																					  this.mnFlowerPolar,
																					  this.mnDrawSnowFlake,
																					  this.mnLedScreen,
																					  this.menuItem2,
																					  this.mnSave});
			this.menuItem1.Text = "文件";
			// 
			// mnCreateFig
			// 
			this.mnCreateFig.Index = 0;
			this.mnCreateFig.Text = "开始生成分形图";
			this.mnCreateFig.Click += new System.EventHandler(this.mnCreateFig_Click);
			// 
			// mnFig2
			// 
			this.mnFig2.Index = 1;
			this.mnFig2.Text = "分形2";
			this.mnFig2.Click += new System.EventHandler(this.mnFig2_Click);
			// 
			// mnFlowerLine
			// 
			this.mnFlowerLine.Index = 2;
			this.mnFlowerLine.Text = "花形线-分形";
			this.mnFlowerLine.Click += new System.EventHandler(this.mnFlowerLine_Click);
			// 
			// mnFlowerPolar
			// 
			this.mnFlowerPolar.Index = 3;
			this.mnFlowerPolar.Text = "花形线极坐标曲线";
			this.mnFlowerPolar.Click += new System.EventHandler(this.mnFlowerPolar_Click);
			// 
			// mnDrawSnowFlake
			// 
			this.mnDrawSnowFlake.Index = 4;
			this.mnDrawSnowFlake.Text = "生成雪花迭代图形";
			this.mnDrawSnowFlake.Click += new System.EventHandler(this.mnDrawSnowFlake_Click);
			// 
			// mnLedScreen
			// 
			this.mnLedScreen.Index = 5;
			this.mnLedScreen.Text = "Led显示屏demo";
			this.mnLedScreen.Click += new System.EventHandler(this.mnLedScreen_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(32, 304);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(280, 16);
			this.progressBar1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(24, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(392, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "contact@mail.example     qq 10000000  contact@example";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 339);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1,
																						  this.statusBarPanel2});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(440, 22);
			this.statusBar1.TabIndex = 3;
			this.statusBar1.Text = "statusBar1";
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
			this.statusBarPanel1.Icon = ((System.Drawing.Icon)(resources.GetObject("statusBarPanel1.Icon")));
			this.statusBarPanel1.Text = "panel1";
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.Text = "panel2";
			// 
			// nScale
			// 
			this.nScale.Location = new System.Drawing.Point(320, 304);
			this.nScale.Maximum = new Decimal(1000000000);
			this.nScale.Minimum = new Decimal(new int[] {
															1,
															0,
															0,
															196608});
			this.nScale.Name = "nScale";
			this.nScale.Size = new System.Drawing.Size(88, 21);
			this.nScale.TabIndex = 4;
			this.nScale.Value = new Decimal(new int[] {
														  5,
														  0,
														  0,
														  0});
			this.nScale.ValueChanged += new System.EventHandler(this.nScale_ValueChanged);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 6;
			this.menuItem2.Text = "-";
			// 
			// mnSave
			// 
			this.mnSave.Index = 7;
			this.mnSave.Text = "保存成文件";
			this.mnSave.Click += new System.EventHandler(this.mnSave_Click);
			// 
			// MainFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(440, 361);
			this.Controls.Add(this.nScale);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.pictureBox1);
			this.Menu = this.mainMenu1;
			this.Name = "MainFrm";
			this.Text = "MainFrm";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainFrm_Paint);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nScale)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Windows Forms and dialogs such as SaveFileDialog need a single-threaded apartment
		/// thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new MainFrm());
		}


		private void mnCreateFig_Click(object sender, System.EventArgs e)
		{
			Render render = new Render(5,10,10,5, 16, 10);
			IGenerater gen = new Gen_01();

			// At most 100 iterations, so pixels that never escape get n=101.
			Bitmap bmp = FigFactory.CreateBitmap(gen, render, 100, pictureBox1.Width, pictureBox1.Height, progressBar1);
			pictureBox1.Image = bmp;
		}

		private void mnFig2_Click(object sender, System.EventArgs e)
		{
			Render render = new Render(5,10,10,5, 16, 10);
			IGenerater gen = new Gen_02();

			Bitmap bmp = FigFactory.CreateBitmap(gen, render, 100, pictureBox1.Width, pictureBox1.Height, progressBar1);
			pictureBox1.Image = bmp;
		}

		private void mnFlowerLine_Click(object sender, System.EventArgs e)
		{
			Render render = new Render(3,10,10,5, 20, 10);
			ILine line = new Line_01();

			// 0.25 units per pixel, the same image as the spinner set to 250.
			Bitmap bmp = FigFactory.CreateBitmap(line, render, pictureBox1.Width, pictureBox1.Height, 0.25f, progressBar1);
			pictureBox1.Image = bmp;
		}

		private void mnFlowerPolar_Click(object sender, System.EventArgs e)
		{
			IPolar polar = new polar_03();
			// One full turn, 0 to 2π.
			Bitmap bmp = FigFactory.CreateBitmap(polar, 0, 2 * (float)Math.PI, pictureBox1.Width, pictureBox1.Height, progressBar1);
			pictureBox1.Image = bmp;
		}

		private void mnDrawSnowFlake_Click(object sender, System.EventArgs e)
		{
			// Triangle centred in the box, radius a third of its width, refined 4 times.
			Bitmap bmp = FigFactory.CreateSnowFlakeBitmap( pictureBox1.Width / 2, pictureBox1.Height / 2, pictureBox1.Width / 3 ,4, pictureBox1.Width, pictureBox1.Height, progressBar1); 
			pictureBox1.Image = bmp;
		}

		private void mnLedScreen_Click(object sender, System.EventArgs e)
		{


			// Built only on the first click; later clicks redraw the same bitmaps.
			if(m_LedSrc==null)
			{
				m_LedSrc=new Bitmap(100,24);
				Graphics g=Graphics.FromImage(m_LedSrc);
				g.FillRectangle(Brushes.DarkGreen,0,0,m_LedSrc.Width,m_LedSrc.Height);
				SolidBrush brush=new SolidBrush(Color.FromArgb(20,255,20));
				g.DrawString("嘿金哈cedf!",new Font("Arial",9),brush,1,1);
				g.Dispose();

				// A 500x120 screen while a pitch of 8 needs 800x192, so the right and bottom of
				// the text are clipped.
				m_LedScreen = new Bitmap( m_LedSrc.Width * 5, m_LedSrc.Height * 5);//建立画布显示
			}
			// Draws the unscrolled view at once; m_SrcX is not reset here.
			FigFactory.CreateLedBitmap(m_LedSrc,m_LedScreen,true,0,0,7,1);
			pictureBox1.Image=m_LedScreen;
			timer1.Start();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Guards against a tick before any LED bitmap exists.
			if(m_LedScreen==null)
			{
				timer1.Stop();
				return;
			}
			// Past column 80 the offset jumps to -100, putting source column 0 at x=800, beyond
			// the 500-pixel screen, so the text re-enters from the right.
			if(m_SrcX > 80)
				m_SrcX=-m_LedSrc.Width;

			// Post-increment: the next tick uses one more column, moving the text 8 pixels left.
			FigFactory.CreateLedBitmap(m_LedSrc,m_LedScreen,true,m_SrcX++,0,7,1);
			// The bitmap changed in place, so a repaint is enough.
			pictureBox1.Invalidate();
		}

		#region "Data"
		System.Drawing.Drawing2D.LinearGradientBrush m_Brush = new System.Drawing.Drawing2D.LinearGradientBrush( new Rectangle( 0,0,500,400 ), Color.Green, Color.Brown, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
		#endregion

		private void MainFrm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void nScale_ValueChanged(object sender, System.EventArgs e)
		{
			Render render = new Render(3,10,10,5, 20, 10);
			ILine line = new Line_01();
			
			// Spinner counts thousandths of a unit per pixel; the default 5 gives 0.005.
			float scale=(float)(nScale.Value/new decimal(1000));
			Bitmap bmp = FigFactory.CreateBitmap(line, render, pictureBox1.Width, pictureBox1.Height, scale, progressBar1);
			pictureBox1.Image = bmp;
		}

		private void mnSave_Click(object sender, System.EventArgs e)
		{
			if(pictureBox1.Image==null)
				return;
			// Encoded as JPEG whatever file name is chosen.
			SaveFileDialog dlg=new SaveFileDialog();
			dlg.Filter="*.jpg|*.jpg";
			if(dlg.ShowDialog()==DialogResult.OK)
			{
				pictureBox1.Image.Save(dlg.FileName,ImageFormat.Jpeg);
			}
		}

	}
}
