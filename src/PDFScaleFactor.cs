/*
 * A Windows Forms tool that reads the primary screen's pixel size, looks up an X and a Y scale
 * factor for that width and height in fixed tables, and stores the two factors as registry
 * strings, either for the current user or under the .DEFAULT profile in HKEY_USERS. The factor
 * text boxes are the only state shared between the steps: the resolution button or manual typing
 * fills them, and the two apply buttons read them back. A resolution missing from a table gives a
 * factor of 0, which is written like any other value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime;
using Microsoft.Win32;

namespace Sage.ES.ERP.PDFScaleFactor
{
	public class PDFScaleFactor : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnBasicAll;
		private System.Windows.Forms.Button btnBasicUser;
		private System.Windows.Forms.TextBox textYResolution;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textXResolution;
		private System.Windows.Forms.Button btnGetResolution;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textFactorX;
		private System.Windows.Forms.TextBox textFactorY;
		/// <summary>
		/// Chooses the alternate factor tables, but only when factors are computed by the
		/// resolution button; the TextChanged handlers ignore it.
		/// </summary>
		private System.Windows.Forms.CheckBox chkW8;

		public PDFScaleFactor()
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Punto de entrada principal de la aplicación.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new PDFScaleFactor());
		}

		/// <summary>
		/// Parses both factor boxes with the current culture before any write, so a bad entry shows
		/// the error and writes neither value; if the second write fails, the first value stays
		/// stored.
		/// </summary>
		private void btnBasicUser_Click(object sender, System.EventArgs e)
		{
			try
			{
				double factorx = Convert.ToDouble(textFactorX.Text);
				double factory = Convert.ToDouble(textFactorY.Text);
				this.WriteToRegistry(Registry.CurrentUser, @"SOFTWARE\Logic Control\Logic ERP\Reports", "PDFScaleFactorX", factorx);
				this.WriteToRegistry(Registry.CurrentUser, @"SOFTWARE\Logic Control\Logic ERP\Reports", "PDFScaleFactorY", factory);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Writes the same two values as the current-user handler, under the .DEFAULT profile in
		/// HKEY_USERS, so the process needs rights to write there.
		/// </summary>
		private void btnBasicAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				double factorx = Convert.ToDouble(textFactorX.Text);
				double factory = Convert.ToDouble(textFactorY.Text);
				this.WriteToRegistry(Registry.Users, @".DEFAULT\SOFTWARE\Logic Control\Logic ERP\Reports", "PDFScaleFactorX", factorx);
				this.WriteToRegistry(Registry.Users, @".DEFAULT\SOFTWARE\Logic Control\Logic ERP\Reports", "PDFScaleFactorY", factory);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Maps a screen width to its X factor; every entry equals 90720 divided by the width, e.g.
		/// 90720 / 1920 = 47.25 and 90720 / 1280 = 70.875, so a new width can follow the same rule.
		/// </summary>
		private double GetFactorXFromResolution(short resolution)
		{
			double factor=0;
			switch(resolution)
			{
				case 1920:
					factor = 47.25;
					break;
				case 1680:
					factor = 54.0;
					break;
				case 1600:
					factor = 56.7;
					break;
				case 1400:
					factor = 64.8;
					break;
				case 1440:
					factor = 63.0;
					break;
				case 1360:
					factor = 66.7058824;
					break;
				case 1366:
					factor = 66.41288433;
					break;
				case 1280:
					factor = 70.875;
					break;
				case 1200:
					factor = 75.6;
					break;
				case 1152:
					factor = 78.75;
					break;
				case 1024:
					factor = 88.59375;
					break;
				case 1050:
					factor = 86.4;
					break;
				case 1080:
					factor = 84.0;
					break;
				case 900:
					factor = 100.8;
					break;
				case 960:
					factor = 94.5;
					break;
				case 864:
					factor = 105.0;
					break;
				case 800:
					factor = 113.4;
					break;
				case 720:
					factor = 126.0;
					break;
				case 768:
					factor = 118.125;
					break;
				case 600:
					factor = 151.2;
					break;
				// Widths not listed yield 0, which the caller shows and which the apply buttons
				// would store.
				default:
					factor = 0;
					break;
			}
			return factor;
		}

		/// <summary>
		/// Maps a screen height to its Y factor; each entry equals 68250 divided by the height,
		/// e.g. 68250 / 1080 = 63.19444444 and 68250 / 600 = 113.75.
		/// </summary>
		private double GetFactorYFromResolution(short resolution)
		{
			double factor=0;
			switch(resolution)
			{
				case 1920:
					factor = 35.546875;
					break;
				case 1680:
					factor = 40.625;
					break;
				case 1600:
					factor = 42.65625;
					break;
				case 1400:
					factor = 48.75;
					break;
				case 1440:
					factor = 47.3958333;
					break;
				case 1360:
					factor = 50.1838235;
					break;
				case 1366:
					factor = 49.9633968;
					break;
				case 1280:
					factor = 53.3203125;
					break;
				case 1200:
					factor = 56.875;
					break;
				case 1152:
					factor = 59.2447917;
					break;
				case 1024:
					factor = 66.6503906;
					break;
				case 1050:
					factor = 65.0;
					break;
				case 1080:
					factor = 63.19444444;
					break;
				case 900:
					factor = 75.83333333;
					break;
				case 960:
					factor = 71.09375;
					break;
				case 864:
					factor = 78.99305556;
					break;
				case 800:
					factor = 85.3125;
					break;
				case 720:
					factor = 94.79166667;
					break;
				case 768:
					factor = 88.8671875;
					break;
				case 600:
					factor = 113.75;
					break;
				default: 
					factor = 0;
					break;
			}
			return factor;
		}

		/// <summary>
		/// Alternate X table used when chkW8 is checked; entries are about 120832 divided by the
		/// width, e.g. 120832 / 1024 = 118 and 120832 / 1600 = 75.52.
		/// </summary>
		private double GetFactorW8XFromResolution(short resolution)
		{
			double factor=0;
			switch(resolution)
			{
				case 1920:
					factor = 62.9333333;
					break;
				case 1680:
					factor = 71.9230769;
					break;
				case 1600:
					factor = 75.52;
					break;
				case 1400:
					factor = 86.3085714;
					break;
				case 1440:
					factor = 83.9111111;
					break;
				case 1360:
					factor = 88.8470588;
					break;
				case 1366:
					factor = 88.4568082;
					break;
				case 1280:
					factor = 94.4;
					break;
				case 1200:
					factor = 100.693333;
					break;
				case 1152:
					factor = 104.888889;
					break;
				case 1024:
					factor = 118;
					break;
				case 1050:
					factor = 115.078095;
					break;
				case 1080:
					factor = 111.881481;
					break;
				case 900:
					factor = 134.257778;
					break;
				case 960:
					factor = 125.866667;
					break;
				case 864:
					factor = 139.851852;
					break;
				case 800:
					factor = 151.04;
					break;
				case 720:
					factor = 167.822222;
					break;
				case 768:
					factor = 157.333333;
					break;
				case 600:
					factor = 201.386667;
					break;

				default:
					factor = 0;
					break;
			}
			return factor;
		}

		/// <summary>
		/// Alternate Y table; entries are about 90624 divided by the height, e.g. 90624 / 1024 =
		/// 88.5 and 90624 / 1920 = 47.2.
		/// </summary>
		private double GetFactorW8YFromResolution(short resolution)
		{
			double factor=0;
			switch(resolution)
			{
				case 1920:
					factor = 47.2;
					break;
				case 1680:
					factor = 53.9428571;
					break;
				case 1600:
					factor = 56.64;
					break;
				case 1400:
					factor = 64.7314286;
					break;
				case 1440:
					factor = 62.9333333;
					break;
				case 1360:
					factor = 66.6352941;
					break;
				case 1366:
					factor = 66.3426061;
					break;
				case 1280:
					factor = 70.8;
					break;
				case 1200:
					factor = 75.52;
					break;
				case 1152:
					factor = 78.6666667;
					break;
				case 1024:
					factor = 88.5;
					break;
				case 1050:
					factor = 86.3085714;
					break;
				case 1080:
					factor = 83.9111111;
					break;
				case 900:
					factor = 100.693333;
					break;
				case 960:
					factor = 94.4;
					break;
				case 864:
					factor = 104.888889;
					break;
				case 800:
					factor = 113.28;
					break;
				case 720:
					factor = 125.866667;
					break;
				case 768:
					factor = 118;
					break;
				case 600:
					factor = 151.04;
					break;
				default:
					factor = 0;
					break;
			}
			return factor;
		}


		/// <summary>
		/// Reports the primary screen bounds in pixels; on an exception it shows the message and
		/// leaves both outputs at 0.
		/// </summary>
		private bool GetResolution(out int deskHeight, out int deskWidth)
		{
			deskHeight = 0;
			deskWidth = 0;
			bool bRet;
			try
			{
				deskHeight = Screen.PrimaryScreen.Bounds.Height; 
				deskWidth = Screen.PrimaryScreen.Bounds.Width; 
				bRet = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				bRet = false;
			}
			return bRet;
		}

		private void btnGetResolution_Click(object sender, System.EventArgs e)
		{
			int deskWidth; 
			int deskHeight; 
			
			// The return value is not checked, so a failed read shows 0 x 0 and a factor of 0.
			this.GetResolution(out deskHeight, out deskWidth);
			// Setting these boxes fires the TextChanged handlers, which fill the factor boxes from
			// the standard tables; the block below must run afterwards so that the chkW8 choice
			// overwrites them.
			textXResolution.Text = deskWidth.ToString();
			textYResolution.Text = deskHeight.ToString();
			if(this.chkW8.Checked)
			{
				// Convert.ToInt16 accepts only values up to 32767 and throws on larger ones;
				// nothing here catches that.
				textFactorX.Text = this.GetFactorW8XFromResolution(Convert.ToInt16(textXResolution.Text)).ToString();
				textFactorY.Text = this.GetFactorW8YFromResolution(Convert.ToInt16(textYResolution.Text)).ToString();
			}
			else
			{
				textFactorX.Text = this.GetFactorXFromResolution(Convert.ToInt16(textXResolution.Text)).ToString();
				textFactorY.Text = this.GetFactorYFromResolution(Convert.ToInt16(textYResolution.Text)).ToString();
			}
		}	

		/// <summary>
		/// Opens or creates the subkey and stores Value as a string under the upper-cased name, so
		/// PDFScaleFactorX becomes PDFSCALEFACTORX. ToString uses the current culture, so commas
		/// are turned into dots: 47,25 is stored as "47.25". Errors are shown and reported as
		/// false, which the callers ignore.
		/// </summary>
		private bool WriteToRegistry(RegistryKey baseRegistryKey, string subKey, string KeyName, Object Value)
		{
			try 
			{
				RegistryKey key = baseRegistryKey.CreateSubKey(subKey);
				key.SetValue(KeyName.ToUpper(), Value.ToString().Replace(",", "."));
				key.Close();
				return true;
			}
			catch(Exception e) 
			{ 
				MessageBox.Show(e.Message);
				return false;
			}
		}

		/// <summary>
		/// Recomputes X from the standard table on each edit; text that is not a number or is out
		/// of short range is swallowed, so the box keeps its previous factor.
		/// </summary>
		private void textXResolution_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				textFactorX.Text = this.GetFactorXFromResolution(Convert.ToInt16(textXResolution.Text)).ToString();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same as the X handler for the height, also always from the standard table whatever chkW8
		/// shows.
		/// </summary>
		private void textYResolution_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				textFactorY.Text = this.GetFactorYFromResolution(Convert.ToInt16(textYResolution.Text)).ToString();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Limpiar los recursos que se estén utilizando.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose frees the designer container; finalizer calls leave it to
			// the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFScaleFactor));
			this.btnGetResolution = new System.Windows.Forms.Button();
			this.textYResolution = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textXResolution = new System.Windows.Forms.TextBox();
			this.btnBasicAll = new System.Windows.Forms.Button();
			this.btnBasicUser = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textFactorX = new System.Windows.Forms.TextBox();
			this.textFactorY = new System.Windows.Forms.TextBox();
			this.chkW8 = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// btnGetResolution
			// 
			this.btnGetResolution.Location = new System.Drawing.Point(12, 12);
			this.btnGetResolution.Name = "btnGetResolution";
			this.btnGetResolution.Size = new System.Drawing.Size(137, 32);
			this.btnGetResolution.TabIndex = 7;
			this.btnGetResolution.Text = "Calcular Valores";
			this.btnGetResolution.UseVisualStyleBackColor = true;
			this.btnGetResolution.Click += new System.EventHandler(this.btnGetResolution_Click);
			// 
			// textYResolution
			// 
			this.textYResolution.Location = new System.Drawing.Point(173, 60);
			this.textYResolution.Name = "textYResolution";
			this.textYResolution.Size = new System.Drawing.Size(55, 20);
			this.textYResolution.TabIndex = 6;
			this.textYResolution.TextChanged += new System.EventHandler(this.textYResolution_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(155, 63);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(12, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "x";
			// 
			// textXResolution
			// 
			this.textXResolution.Location = new System.Drawing.Point(96, 60);
			this.textXResolution.Name = "textXResolution";
			this.textXResolution.Size = new System.Drawing.Size(53, 20);
			this.textXResolution.TabIndex = 4;
			this.textXResolution.TextChanged += new System.EventHandler(this.textXResolution_TextChanged);
			// 
			// btnBasicAll
			// 
			this.btnBasicAll.Location = new System.Drawing.Point(173, 190);
			this.btnBasicAll.Name = "btnBasicAll";
			this.btnBasicAll.Size = new System.Drawing.Size(128, 36);
			this.btnBasicAll.TabIndex = 3;
			this.btnBasicAll.Text = "Aplicar a todos los usuarios";
			this.btnBasicAll.UseVisualStyleBackColor = true;
			this.btnBasicAll.Click += new System.EventHandler(this.btnBasicAll_Click);
			// 
			// btnBasicUser
			// 
			this.btnBasicUser.Location = new System.Drawing.Point(18, 190);
			this.btnBasicUser.Name = "btnBasicUser";
			this.btnBasicUser.Size = new System.Drawing.Size(131, 36);
			this.btnBasicUser.TabIndex = 2;
			this.btnBasicUser.Text = "Aplicar al usuario";
			this.btnBasicUser.UseVisualStyleBackColor = true;
			this.btnBasicUser.Click += new System.EventHandler(this.btnBasicUser_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 63);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(63, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "Resolución:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 101);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "Factor X:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 139);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "Factor Y:";
			// 
			// textFactorX
			// 
			this.textFactorX.Location = new System.Drawing.Point(96, 98);
			this.textFactorX.Name = "textFactorX";
			this.textFactorX.Size = new System.Drawing.Size(132, 20);
			this.textFactorX.TabIndex = 11;
			// 
			// textFactorY
			// 
			this.textFactorY.Location = new System.Drawing.Point(96, 136);
			this.textFactorY.Name = "textFactorY";
			this.textFactorY.Size = new System.Drawing.Size(132, 20);
			this.textFactorY.TabIndex = 12;
			// 
			// chkW8
			// 
			this.chkW8.AutoSize = true;
			this.chkW8.Location = new System.Drawing.Point(173, 21);
			this.chkW8.Name = "chkW8";
			this.chkW8.Size = new System.Drawing.Size(114, 17);
			this.chkW8.TabIndex = 13;
			this.chkW8.Text = "Windows 8 / 2012";
			this.chkW8.UseVisualStyleBackColor = true;
			// 
			// PDFScaleFactor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(321, 245);
			this.Controls.Add(this.chkW8);
			this.Controls.Add(this.textFactorY);
			this.Controls.Add(this.textFactorX);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textYResolution);
			this.Controls.Add(this.textXResolution);
			this.Controls.Add(this.btnGetResolution);
			this.Controls.Add(this.btnBasicAll);
			this.Controls.Add(this.btnBasicUser);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PDFScaleFactor";
			this.Text = "PDF ScaleFactor";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
