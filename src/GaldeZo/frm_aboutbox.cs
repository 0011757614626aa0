using System;
using System.Reflection;

namespace GaldeZo
{
	/// <summary>
	/// Shows the product name, version and copyright of the assembly.
	/// </summary>
	public class frm_aboutbox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_product;
		private System.Windows.Forms.Label lbl_version;
		private System.Windows.Forms.Label lbl_copyright;
		private System.Windows.Forms.Button btn_ok;

		public frm_aboutbox()
		{
			InitializeComponent();
			// ProductName and ProductVersion are read from the assembly's attributes.
			Text = "About " + ProductName;
			lbl_product.Text = ProductName;
			lbl_version.Text = "Version " + ProductVersion;
			lbl_copyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(GetType().Assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
		}

		private void InitializeComponent()
		{
			this.lbl_product = new System.Windows.Forms.Label();
			this.lbl_version = new System.Windows.Forms.Label();
			this.lbl_copyright = new System.Windows.Forms.Label();
			this.btn_ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_product
			// 
			this.lbl_product.Location = new System.Drawing.Point(12, 12);
			this.lbl_product.Name = "lbl_product";
			this.lbl_product.Size = new System.Drawing.Size(260, 20);
			// 
			// lbl_version
			// 
			this.lbl_version.Location = new System.Drawing.Point(12, 36);
			this.lbl_version.Name = "lbl_version";
			this.lbl_version.Size = new System.Drawing.Size(260, 20);
			// 
			// lbl_copyright
			// 
			this.lbl_copyright.Location = new System.Drawing.Point(12, 60);
			this.lbl_copyright.Name = "lbl_copyright";
			this.lbl_copyright.Size = new System.Drawing.Size(260, 20);
			// 
			// btn_ok
			// 
			this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_ok.Location = new System.Drawing.Point(197, 92);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(75, 23);
			this.btn_ok.Text = "&OK";
			// 
			// frm_aboutbox
			// 
			this.AcceptButton = this.btn_ok;
			this.ClientSize = new System.Drawing.Size(284, 127);
			this.Controls.Add(this.lbl_product);
			this.Controls.Add(this.lbl_version);
			this.Controls.Add(this.lbl_copyright);
			this.Controls.Add(this.btn_ok);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm_aboutbox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
