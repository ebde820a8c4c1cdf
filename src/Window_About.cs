/*
 * Shows a fixed dialog with the program's name and version, closed by one button that is both its
 * accept and its cancel button. The constructor builds the controls first, then replaces their
 * placeholder texts with strings looked up by each control's Name in the current UI culture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ultipicture {
public class Window_About : System.Windows.Forms.Form
{
	private IContainer components = null;
	private Button Button_OK;
	private Label Label_Name;
	private Label Label_Version;

	public Window_About()
	{
		this.InitializeComponent();
		// Must run after InitializeComponent, which sets the Names used as keys.
		this.UpdateUI();
	}

	/// <summary>
	/// The name and the version come from the assembly; Label_Version's text is a format that
	/// takes the version.
	/// </summary>
	private void UpdateUI()
	{
		Text = Local.ResManager.GetString(Name);
		this.Button_OK.Text = Local.ResManager.GetString(this.Button_OK.Name);
		this.Label_Name.Text = Application.ProductName;
		this.Label_Version.Text = String.Format(Local.ResManager.GetString(this.Label_Version.Name), typeof(Window_About).Assembly.GetName().Version);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.Button_OK = new System.Windows.Forms.Button();
		this.Label_Name = new System.Windows.Forms.Label();
		this.Label_Version = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// Button_OK
		// 
		this.Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Button_OK.Location = new System.Drawing.Point(124, 70);
		this.Button_OK.Name = "Button_OK";
		this.Button_OK.Size = new System.Drawing.Size(75, 25);
		this.Button_OK.TabIndex = 0;
		this.Button_OK.Text = "Button_OK";
		this.Button_OK.UseVisualStyleBackColor = true;
		// 
		// Label_Name
		// 
		this.Label_Name.AutoSize = true;
		this.Label_Name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.Label_Name.Location = new System.Drawing.Point(12, 12);
		this.Label_Name.Name = "Label_Name";
		this.Label_Name.TabIndex = 1;
		this.Label_Name.Text = "Label_Name";
		// 
		// Label_Version
		// 
		this.Label_Version.AutoSize = true;
		this.Label_Version.Location = new System.Drawing.Point(12, 40);
		this.Label_Version.Name = "Label_Version";
		this.Label_Version.TabIndex = 2;
		this.Label_Version.Text = "Label_Version";
		// 
		// Window_About
		// 
		this.AcceptButton = this.Button_OK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.Button_OK;
		this.ClientSize = new System.Drawing.Size(211, 107);
		this.Controls.Add(this.Label_Version);
		this.Controls.Add(this.Label_Name);
		this.Controls.Add(this.Button_OK);
		this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.Name = "Window_About";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "About";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
}
