/*
 * Shows the EXIF property items of an Image and lets the user edit them. On load, every item is
 * listed with its hex id, a name from Exif.DataXml and a value. Selecting a row resets the detail
 * pane, and RefreshDetails fills in only the part the tag needs: a thumbnail, a table, a user
 * comment, a combo of enumerated meanings, or plain text. Apply writes the edited text or the
 * chosen enumerated id through Exif.SetPiValue and SetPropertyItem onto LePic. LePic is the
 * caller's Image, so edits reach it directly.
 */
using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;

namespace Ultipicture {
public class Window_Tools : Form
{
	private IContainer components = null;
	private SplitContainer splitContainer1;
	private ListView LV_Exif;
	private ColumnHeader LV_Exif_Header0;
	private ColumnHeader LV_Exif_Header1;
	private GroupBox GroupBox_Disp;
	private TablePanel TablePanel1;
	private PictureBox PictureBox_Thumb;
	private TextBox TextBox_Disp_Value;
	private Button Button_Apply;
	private Label Label_Disp_Means;
	private Button Button_Save;
	private ComboBox ComboBox_Disp_Means;
	private ListView LV_Details;
	private ColumnHeader LV_Details_Header0;
	private ColumnHeader LV_Details_Header1;
	private Button Button_Cancel;

	private Image LePic;
	
	/// <summary>
	/// Indexed directly by PropertyItem.Type in RefreshDetails, so it covers type codes 0 to 10
	/// only; codes 0, 6 and 8 map to empty names.
	/// </summary>
	private string[] PTypes = {"", "Byte", "Ascii",
	                               "UInt16", "UInt32", "URational",
	                               "", "Undefined", "",
	                               "Int32", "Rational"};

	public Window_Tools(Image img)
	{
		LePic = img;
                InitializeComponent();
                UpdateUI();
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
		System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {"", ""}, -1);
		System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {"", ""}, -1);
		System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {"", ""}, -1);
		System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {"", ""}, -1);
		this.splitContainer1 = new System.Windows.Forms.SplitContainer();
		this.LV_Exif = new System.Windows.Forms.ListView();
		this.LV_Exif_Header0 = new System.Windows.Forms.ColumnHeader();
		this.LV_Exif_Header1 = new System.Windows.Forms.ColumnHeader();
		this.Button_Cancel = new System.Windows.Forms.Button();
		this.GroupBox_Disp = new System.Windows.Forms.GroupBox();
		this.PictureBox_Thumb = new System.Windows.Forms.PictureBox();
		this.LV_Details = new System.Windows.Forms.ListView();
		this.LV_Details_Header0 = new System.Windows.Forms.ColumnHeader();
		this.LV_Details_Header1 = new System.Windows.Forms.ColumnHeader();
		this.TablePanel1 = new TablePanel();
		this.TextBox_Disp_Value = new System.Windows.Forms.TextBox();
		this.Button_Apply = new System.Windows.Forms.Button();
		this.Label_Disp_Means = new System.Windows.Forms.Label();
		this.ComboBox_Disp_Means = new System.Windows.Forms.ComboBox();
		this.Button_Save = new System.Windows.Forms.Button();
		this.splitContainer1.Panel1.SuspendLayout();
		this.splitContainer1.Panel2.SuspendLayout();
		this.splitContainer1.SuspendLayout();
		this.GroupBox_Disp.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.PictureBox_Thumb)).BeginInit();
		this.SuspendLayout();
		// 
		// splitContainer1
		// 
		this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
		this.splitContainer1.Location = new System.Drawing.Point(0, 0);
		this.splitContainer1.Name = "splitContainer1";
		// 
		// splitContainer1.Panel1
		// 
		this.splitContainer1.Panel1.Controls.Add(this.LV_Exif);
		// 
		// splitContainer1.Panel2
		// 
		this.splitContainer1.Panel2.Controls.Add(this.Button_Cancel);
		this.splitContainer1.Panel2.Controls.Add(this.GroupBox_Disp);
		this.splitContainer1.Panel2.Controls.Add(this.Button_Save);
		this.splitContainer1.Size = new System.Drawing.Size(462, 504);
		this.splitContainer1.SplitterDistance = 227;
		this.splitContainer1.TabIndex = 0;
		// 
		// LV_Exif
		// 
		this.LV_Exif.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.LV_Exif.BackColor = System.Drawing.SystemColors.Info;
		this.LV_Exif.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.LV_Exif_Header0,
			this.LV_Exif_Header1});
		this.LV_Exif.FullRowSelect = true;
		this.LV_Exif.GridLines = true;
		this.LV_Exif.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.LV_Exif.HideSelection = false;
		this.LV_Exif.Location = new System.Drawing.Point(12, 12);
		this.LV_Exif.MultiSelect = false;
		this.LV_Exif.Name = "LV_Exif";
		this.LV_Exif.Size = new System.Drawing.Size(212, 480);
		this.LV_Exif.TabIndex = 0;
		this.LV_Exif.UseCompatibleStateImageBehavior = false;
		this.LV_Exif.View = System.Windows.Forms.View.Details;
		this.LV_Exif.Resize += new System.EventHandler(this.LV_Exif_Resize);
		this.LV_Exif.SelectedIndexChanged += new System.EventHandler(this.LV_Exif_SelectedIndexChanged);
		this.LV_Exif.Layout += new System.Windows.Forms.LayoutEventHandler(this.LV_Exif_Layout);
		// 
		// LV_Exif_Header0
		// 
		this.LV_Exif_Header0.Tag = "LV_Exif_Header0";
		this.LV_Exif_Header0.Text = "LV_Exif_Header0";
		// 
		// LV_Exif_Header1
		// 
		this.LV_Exif_Header1.Tag = "LV_Exif_Header1";
		this.LV_Exif_Header1.Text = "LV_Exif_Header1";
		this.LV_Exif_Header1.Width = 124;
		// 
		// Button_Cancel
		// 
		this.Button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.Button_Cancel.Location = new System.Drawing.Point(63, 467);
		this.Button_Cancel.Name = "Button_Cancel";
		this.Button_Cancel.Size = new System.Drawing.Size(75, 25);
		this.Button_Cancel.TabIndex = 0;
		this.Button_Cancel.Text = "Button_Cancel";
		this.Button_Cancel.UseVisualStyleBackColor = true;
		// 
		// GroupBox_Disp
		// 
		this.GroupBox_Disp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.GroupBox_Disp.Controls.Add(this.PictureBox_Thumb);
		this.GroupBox_Disp.Controls.Add(this.LV_Details);
		this.GroupBox_Disp.Controls.Add(this.TablePanel1);
		this.GroupBox_Disp.Controls.Add(this.TextBox_Disp_Value);
		this.GroupBox_Disp.Controls.Add(this.Button_Apply);
		this.GroupBox_Disp.Controls.Add(this.Label_Disp_Means);
		this.GroupBox_Disp.Controls.Add(this.ComboBox_Disp_Means);
		this.GroupBox_Disp.Location = new System.Drawing.Point(3, 12);
		this.GroupBox_Disp.Name = "GroupBox_Disp";
		this.GroupBox_Disp.Size = new System.Drawing.Size(216, 449);
		this.GroupBox_Disp.TabIndex = 26;
		this.GroupBox_Disp.TabStop = false;
		this.GroupBox_Disp.Text = "GroupBox_Disp";
		// 
		// PictureBox_Thumb
		// 
		this.PictureBox_Thumb.ErrorImage = null;
		this.PictureBox_Thumb.InitialImage = null;
		this.PictureBox_Thumb.Location = new System.Drawing.Point(9, 205);
		this.PictureBox_Thumb.Name = "PictureBox_Thumb";
		this.PictureBox_Thumb.Size = new System.Drawing.Size(108, 96);
		this.PictureBox_Thumb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.PictureBox_Thumb.TabIndex = 21;
		this.PictureBox_Thumb.TabStop = false;
		// 
		// LV_Details
		// 
		this.LV_Details.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.LV_Details.BackColor = System.Drawing.SystemColors.Window;
		this.LV_Details.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.LV_Details_Header0,
			this.LV_Details_Header1});
		this.LV_Details.FullRowSelect = true;
		this.LV_Details.GridLines = true;
		this.LV_Details.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		listViewItem1.Tag = "LV_Details_Item0";
		listViewItem2.Tag = "LV_Details_Item1";
		listViewItem3.Tag = "LV_Details_Item2";
		listViewItem4.Tag = "LV_Details_Item3";
		this.LV_Details.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
			listViewItem1,
			listViewItem2,
			listViewItem3,
			listViewItem4});
		this.LV_Details.Location = new System.Drawing.Point(6, 19);
		this.LV_Details.Name = "LV_Details";
		this.LV_Details.Scrollable = false;
		this.LV_Details.Size = new System.Drawing.Size(204, 66);
		this.LV_Details.TabIndex = 0;
		this.LV_Details.UseCompatibleStateImageBehavior = false;
		this.LV_Details.View = System.Windows.Forms.View.Details;
		this.LV_Details.Resize += new System.EventHandler(this.LV_Details_Resize);
		this.LV_Details.Layout += new System.Windows.Forms.LayoutEventHandler(this.LV_Details_Layout);
		// 
		// LV_Details_Header0
		// 
		this.LV_Details_Header0.Tag = "LV_Details_Header0";
		this.LV_Details_Header0.Text = "LV_Details_Header0";
		// 
		// LV_Details_Header1
		// 
		this.LV_Details_Header1.Tag = "LV_Details_Header1";
		this.LV_Details_Header1.Text = "LV_Details_Header1";
		this.LV_Details_Header1.Width = 200;
		// 
		// TablePanel1
		// 
		this.TablePanel1.Location = new System.Drawing.Point(9, 205);
		this.TablePanel1.Name = "TablePanel1";
		this.TablePanel1.Size = new System.Drawing.Size(143, 122);
		this.TablePanel1.Stretch = 22;
		this.TablePanel1.TabIndex = 22;
		this.TablePanel1.Values = null;
		// 
		// TextBox_Disp_Value
		// 
		this.TextBox_Disp_Value.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.TextBox_Disp_Value.Location = new System.Drawing.Point(6, 91);
		this.TextBox_Disp_Value.Multiline = true;
		this.TextBox_Disp_Value.Name = "TextBox_Disp_Value";
		this.TextBox_Disp_Value.Size = new System.Drawing.Size(204, 66);
		this.TextBox_Disp_Value.TabIndex = 1;
		// 
		// Button_Apply
		// 
		this.Button_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.Button_Apply.Location = new System.Drawing.Point(9, 418);
		this.Button_Apply.Name = "Button_Apply";
		this.Button_Apply.Size = new System.Drawing.Size(75, 25);
		this.Button_Apply.TabIndex = 3;
		this.Button_Apply.Text = "Button_Apply";
		this.Button_Apply.UseVisualStyleBackColor = true;
		this.Button_Apply.Click += new System.EventHandler(this.Button_Apply_Click);
		// 
		// Label_Disp_Means
		// 
		this.Label_Disp_Means.AutoSize = true;
		this.Label_Disp_Means.Location = new System.Drawing.Point(6, 160);
		this.Label_Disp_Means.Name = "Label_Disp_Means";
		this.Label_Disp_Means.Size = new System.Drawing.Size(98, 14);
		this.Label_Disp_Means.TabIndex = 20;
		this.Label_Disp_Means.Text = "Label_Disp_Means";
		// 
		// ComboBox_Disp_Means
		// 
		this.ComboBox_Disp_Means.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.ComboBox_Disp_Means.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboBox_Disp_Means.FormattingEnabled = true;
		this.ComboBox_Disp_Means.Location = new System.Drawing.Point(6, 177);
		this.ComboBox_Disp_Means.Name = "ComboBox_Disp_Means";
		this.ComboBox_Disp_Means.Size = new System.Drawing.Size(204, 22);
		this.ComboBox_Disp_Means.TabIndex = 2;
		// 
		// Button_Save
		// 
		this.Button_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.Button_Save.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.Button_Save.Location = new System.Drawing.Point(144, 467);
		this.Button_Save.Name = "Button_Save";
		this.Button_Save.Size = new System.Drawing.Size(75, 25);
		this.Button_Save.TabIndex = 1;
		this.Button_Save.Text = "Button_Save";
		this.Button_Save.UseVisualStyleBackColor = true;
		// 
		// Window_Tools
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(462, 504);
		this.Controls.Add(this.splitContainer1);
		this.DoubleBuffered = true;
		this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
		this.Name = "Window_Tools";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Window_Tools";
		this.Load += new System.EventHandler(this.ToolWindow_Load);
		this.splitContainer1.Panel1.ResumeLayout(false);
		this.splitContainer1.Panel2.ResumeLayout(false);
		this.splitContainer1.ResumeLayout(false);
		this.GroupBox_Disp.ResumeLayout(false);
		this.GroupBox_Disp.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.PictureBox_Thumb)).EndInit();
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Lookup keys for the LV_Exif headers and LV_Details rows come from the Tag strings set in
	/// InitializeComponent; the other controls use their Name.
	/// </summary>
	private void UpdateUI()
	{
		Control[] controls = {GroupBox_Disp,
			                  Label_Disp_Means,
			                  Button_Apply,
			                  Button_Cancel,
			                  Button_Save,
			                  };

		Text = Local.ResManager.GetString(Name);

		foreach (ColumnHeader ch in this.LV_Exif.Columns) {
			ch.Text = Local.ResManager.GetString((string)ch.Tag);
		}

		foreach (ListViewItem lvi in this.LV_Details.Items) {
			lvi.Text = Local.ResManager.GetString((string)lvi.Tag);
		}

		foreach (Control ctrl in controls) {
			ctrl.Text = Local.ResManager.GetString(ctrl.Name);
		}
	}
	
	private void ToolWindow_Load(object sender, EventArgs e)
	{
		Population();
	}
	
	private void Population()
	{
		this.LV_Exif.Items.Clear();

		foreach (PropertyItem pitem in LePic.PropertyItems)
		{
			// Id 274 gives "0x0112". This exact form is matched against tag/@id in DataXml and is
			// parsed back in RefreshDetails and Button_Apply_Click.
			string tagid = "0x" + pitem.Id.ToString("x4").ToUpper();

			ListViewItem lvi = new ListViewItem(tagid);

			XmlNode node = Exif.DataXml.DocumentElement.SelectSingleNode("tag[@id=\"" + tagid + "\"]" );

			// Tags missing from DataXml are greyed out, and node stays null for GetPiValue.
			if (node == null) {
				lvi.ForeColor = Color.Gray;
				lvi.SubItems.Add(Local.ResManager.GetString("Unknown_tag"));
			} else {
				lvi.SubItems.Add(node.SelectSingleNode("name").InnerText);
			}

			// Items over 48 bytes are not decoded here; their value is produced only when the row
			// is selected.
			if (pitem.Len > 48) {
				lvi.SubItems.Add("...");
			} else {
				string val = Exif.Stringize(Exif.GetPiValue(pitem, node));
				XmlNode valuesnode = null;

				if (node != null) {
					valuesnode = node.SelectSingleNode("values");
				}

				// For enumerated tags the stringized value is the key looked up as value/@id. A
				// key absent from the list shows the raw value followed by the Unknown_value text.
				if (valuesnode != null) {
					XmlNode valnode = valuesnode.SelectSingleNode("value[@id=\"" + val + "\"]");
					if (valnode != null) {
						lvi.SubItems.Add( valnode.InnerText );
					} else {
						lvi.SubItems.Add(val + Local.ResManager.GetString("Unknown_value"));
					}
				} else {
					lvi.SubItems.Add(val);
				}
			}
			this.LV_Exif.Items.Add(lvi);
		}
	}

	// On Selection change
	private void LV_Exif_SelectedIndexChanged(object sender, EventArgs e)
	{
		// The whole detail pane is reset first, so each later branch in RefreshDetails only turns
		// on what its tag needs.
		this.ComboBox_Disp_Means.Items.Clear();
		this.ComboBox_Disp_Means.Enabled = false;
		this.TextBox_Disp_Value.ReadOnly = true;
		if (this.PictureBox_Thumb.Image != null) {
			this.PictureBox_Thumb.Image.Dispose();
			this.PictureBox_Thumb.Image = null;
		}
		this.PictureBox_Thumb.Visible = false;

		this.TextBox_Disp_Value.Clear();
		this.TablePanel1.Values = null;
		this.TablePanel1.Visible = false;

		if (this.LV_Exif.FocusedItem == null) {
			return;
		}

		this.RefreshDetails();
	}
	
	// Exif RefreshDetails
	private void RefreshDetails() {
		string tagid = this.LV_Exif.FocusedItem.Text;
		// Dropping the "0x" prefix and parsing as hex restores the id, e.g. "0x0112" gives 274.
		int tag = int.Parse(tagid.Remove(0, 2), System.Globalization.NumberStyles.HexNumber);
		PropertyItem prop = LePic.GetPropertyItem(tag);
		XmlNode node = Exif.DataXml.DocumentElement.SelectSingleNode("tag[@id=\"" + tagid + "\"]" );

		this.LV_Details.Items[0].SubItems[1].Text = tagid;
		this.LV_Details.Items[1].SubItems[1].Text = node == null ? Local.ResManager.GetString("TextBox_Disp_err") : node.SelectSingleNode("name").InnerText;
		// The four detail rows hold, in order, the id, the name, the type name from PTypes and the
		// byte length.
		this.LV_Details.Items[2].SubItems[1].Text = PTypes[prop.Type];
		this.LV_Details.Items[3].SubItems[1].Text = prop.Len + " bytes";

		// MakerNote
		if (prop.Id == 0x927C) {
			this.TextBox_Disp_Value.Text = "Not yet implemented.";
			return;
		}

		// Thumbnail
		if (prop.Id == 0x501B) {
			PropertyItem propThumb = LePic.GetPropertyItem(0x501B);
			this.PictureBox_Thumb.Visible = true;

			// A bitmap read from a stream needs it for its whole life, and libgdiplus paints no 24 bpp
			// picture in a PictureBox, so the box gets a 32 bpp ARGB copy and what was read is disposed.
			using (MemoryStream ms = new MemoryStream(propThumb.Value, 0, propThumb.Len))
			using (Bitmap thumb = new Bitmap(ms)) {
				this.PictureBox_Thumb.Image = new Bitmap(thumb);
			}
			return;
		}

		// node may be null here. Tags unknown to DataXml are only stringized and stay read-only
		// from the reset.
		Array data = Exif.GetPiValue(prop, node);

		if (node == null) {
			this.TextBox_Disp_Value.Text = Exif.Stringize(data);
			return;
		}

		// Luminance / Chrominance tables
		if (prop.Id == 0x5090 | prop.Id == 0x5091) {
			// The raw array goes to TablePanel1 and is set back to null on the next selection.
			this.TablePanel1.Values = data;
			this.TablePanel1.Visible = true;

			return;
		}

		// UserComment + encoding
		if (prop.Id == 0x9286) {
			// The value must be a byte array of at least 8 bytes. Its first 8 bytes name the
			// character code, NUL-padded, and the rest is decoded by that code; e.g. "ASCII"
			// followed by three NULs selects ASCII for bytes 8 onward.
			string encoding = Encoding.ASCII.GetString((byte[])data, 0, 8).TrimEnd('\0');
			string comment = null;
			if (encoding == "ASCII") {
				comment = Encoding.ASCII.GetString((byte[])data, 8, data.Length - 8).TrimEnd('\0');
			} else if (encoding == "JIS") {
				comment = Encoding.GetEncoding("iso-2022-jp").GetString((byte[])data, 8, data.Length - 8).TrimEnd('\0');
			} else if (encoding == "UNICODE") {
				comment = Encoding.Unicode.GetString((byte[])data, 8, data.Length - 8).TrimEnd('\0');
			} else if (encoding == "") {
				comment = "";
			} else {
				comment = Local.ResManager.GetString("Unknown_encoding");
			}
			// Made editable so Apply can write the comment text back.
			this.TextBox_Disp_Value.ReadOnly = false;
			this.TextBox_Disp_Value.Text = comment;

			return;
		}
		
		string val = Exif.Stringize(data);
		this.TextBox_Disp_Value.Text = val;

		XmlNode valuesnode = node.SelectSingleNode("values");

		// Tags without a value list are edited as free text, which Apply hands to SetPiValue.
		if (valuesnode == null) {
			this.TextBox_Disp_Value.ReadOnly = false;
			return;
		}

		// Enumerated tags are chosen through the combo by display text; the text box stays
		// read-only.
		this.ComboBox_Disp_Means.Enabled = true;
		foreach (XmlNode valuenode in valuesnode.SelectNodes("value")) {
			this.ComboBox_Disp_Means.Items.Add( valuenode.InnerText );
		}

		XmlNode valnode = valuesnode.SelectSingleNode("value[@id=\"" + val + "\"]");

		if (valnode != null) {
			this.ComboBox_Disp_Means.Text = valnode.InnerText;
		} else {
			// Items.Add returns the new entry's index, so the Unknown_value entry is both added
			// and selected. Apply refuses to write while it is chosen.
			this.ComboBox_Disp_Means.SelectedIndex = this.ComboBox_Disp_Means.Items.Add(Local.ResManager.GetString("Unknown_value"));
		}

		return;
	}
	
	// 適用ボタンクリック処理
	private void Button_Apply_Click(object sender, EventArgs e)
	{
		// A row must be selected; FocusedItem then names the tag to write.
		if (this.LV_Exif.SelectedItems.Count == 0) {
			return;
		}

		string tagid = this.LV_Exif.FocusedItem.Text;
		int tag = int.Parse(tagid.Remove(0, 2), System.Globalization.NumberStyles.HexNumber);
		PropertyItem prop = LePic.GetPropertyItem(tag);
		XmlNode node = Exif.DataXml.DocumentElement.SelectSingleNode("tag[@id=\"" + tagid + "\"]" );
		// Tags unknown to DataXml are never written, matching their read-only display.
		if (node == null) {
			return;
		}
		XmlNode valuesnode = node.SelectSingleNode("values");

		bool succ = true;

		if (valuesnode == null) {
			succ = Exif.SetPiValue(prop, this.TextBox_Disp_Value.Text, node);
		} else {
			if (this.ComboBox_Disp_Means.Text == Local.ResManager.GetString("Unknown_value")) {
				MessageBox.Show(Local.ResManager.GetString("Err_value"));
				return;
			}

			// The chosen display text is matched back to its value node, and that node's id
			// attribute is what gets written. If no text matches, succ stays true and prop is
			// stored unchanged.
			foreach (XmlNode valuenode in valuesnode.SelectNodes("value")) {
				if (valuenode.InnerText == this.ComboBox_Disp_Means.Text) {
					succ = Exif.SetPiValue(prop, valuenode.Attributes["id"].Value, node);
						break;
				}
			}
		}

		if (succ) {
			try {
				// Setting OK here lets the caller see, after closing through Save, that the
				// picture changed. Details are then cleared and reloaded from the stored item, as
				// on a new selection.
				LePic.SetPropertyItem(prop);
				this.Button_Save.DialogResult = DialogResult.OK;
				this.LV_Exif_SelectedIndexChanged(sender, e);
			} catch {
				MessageBox.Show("there was an error saving tag value");
			}
		} else {
			MessageBox.Show("there was an error writing tag value");
		}
	}

	// Details
	private void LV_Details_Resize(object sender, EventArgs e)
	{
		AutoColumn(sender, 10);
	}
	private void LV_Details_Layout(object sender, LayoutEventArgs e)
	{
		AutoColumn(sender, 10);
	}
	private void LV_Exif_Layout(object sender, LayoutEventArgs e)
	{
		AutoColumn(sender, 24);
	}
	private void LV_Exif_Resize(object sender, EventArgs e)
	{
		AutoColumn(sender, 24);
	}

	private void AutoColumn(object sender, int space)
	{
		ListView lv = (ListView)sender;
		// Column 1 takes whatever width column 0 and the margin leave, never below zero. E.g. a
		// 212-wide LV_Exif with column 0 at 60 and space 24 gives 128. LV_Exif reserves 24 and
		// LV_Details 10, on both Resize and Layout.
		lv.Columns[1].Width = Math.Max((lv.Width - lv.Columns[0].Width - space), 0);
	}
}
}
