/*
 * A dialog for choosing the interface language. At construction, the form's and its controls'
 * captions are looked up in Local.ResManager by their Name. On load, the combo is filled from
 * Local.CulturesNames. Apply passes the culture at the same index in Local.Cultures to
 * Local.SetLanguage, then closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ultipicture {
public class Window_Options : System.Windows.Forms.Form
{
	private IContainer components = null;
	private Button Button_Apply;
	private Button Button_Cancel;
	private ComboBox Combo_Language;
	private Label Label_Language;

	public Window_Options()
	{
		this.InitializeComponent();
		this.UpdateUI();
	}

	private void UpdateUI()
	{
		Text = Local.ResManager.GetString(Name);

		foreach (Control ctrl in Controls)
		{
			if (ctrl == this.Combo_Language) {
				continue;
			}
			// Only the form's direct children are visited, and the combo is skipped, so only the
			// buttons and the label get resource text.
			ctrl.Text = Local.ResManager.GetString(ctrl.Name);
		}
	}

	private void Options_Load(object sender, EventArgs e)
	{
		this.Combo_Language.Items.AddRange(Local.CulturesNames);
		// CulturesNames and Cultures are treated as parallel arrays. If the current language is
		// not in Cultures, IndexOf gives -1 and the combo shows no selection.
		this.Combo_Language.SelectedIndex = Array.IndexOf(Local.Cultures, Local.GetLanguage());
	}
	
	private void Button_Apply_Click(object sender, EventArgs e)
	{
		// With nothing selected, the current language stays.
		if (this.Combo_Language.SelectedIndex >= 0)
			Local.SetLanguage(Local.Cultures[this.Combo_Language.SelectedIndex]);
		DialogResult = DialogResult.OK;
		Close();
	}

	private void Button_Cancel_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
		Close();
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
		this.Button_Apply = new System.Windows.Forms.Button();
		this.Button_Cancel = new System.Windows.Forms.Button();
		this.Combo_Language = new System.Windows.Forms.ComboBox();
		this.Label_Language = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// Button_Apply
		// 
		this.Button_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.Button_Apply.Location = new System.Drawing.Point(236, 141);
		this.Button_Apply.Name = "Button_Apply";
		this.Button_Apply.Size = new System.Drawing.Size(75, 25);
		this.Button_Apply.TabIndex = 0;
		this.Button_Apply.Text = "Button_Apply";
		this.Button_Apply.UseVisualStyleBackColor = true;
		this.Button_Apply.Click += new System.EventHandler(this.Button_Apply_Click);
		// 
		// Button_Cancel
		// 
		this.Button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.Button_Cancel.Location = new System.Drawing.Point(155, 141);
		this.Button_Cancel.Name = "Button_Cancel";
		this.Button_Cancel.Size = new System.Drawing.Size(75, 25);
		this.Button_Cancel.TabIndex = 1;
		this.Button_Cancel.Text = "Button_Cancel";
		this.Button_Cancel.UseVisualStyleBackColor = true;
		this.Button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
		// 
		// Combo_Language
		// 
		this.Combo_Language.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.Combo_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.Combo_Language.FormattingEnabled = true;
		this.Combo_Language.Location = new System.Drawing.Point(118, 6);
		this.Combo_Language.Name = "Combo_Language";
		this.Combo_Language.Size = new System.Drawing.Size(193, 22);
		this.Combo_Language.TabIndex = 2;
		// 
		// Label_Language
		// 
		this.Label_Language.AutoSize = true;
		this.Label_Language.Location = new System.Drawing.Point(12, 9);
		this.Label_Language.Name = "Label_Language";
		this.Label_Language.Size = new System.Drawing.Size(87, 14);
		this.Label_Language.TabIndex = 3;
		this.Label_Language.Text = "Label_Language";
		// 
		// Window_Options
		// 
		this.AcceptButton = this.Button_Apply;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.Button_Cancel;
		this.ClientSize = new System.Drawing.Size(323, 178);
		this.Controls.Add(this.Label_Language);
		this.Controls.Add(this.Combo_Language);
		this.Controls.Add(this.Button_Cancel);
		this.Controls.Add(this.Button_Apply);
		this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
		this.Name = "Window_Options";
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Options";
		this.Load += new System.EventHandler(this.Options_Load);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
}
