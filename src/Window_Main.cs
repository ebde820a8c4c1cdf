/*
 * Full-screen picture viewer form. On Load it reads the configuration XML and the EXIF data, then
 * builds a sorted list of decodable files from the folder of each picture that is opened, and
 * decodes that picture on OpenLePicThread. Compute draws a scaled copy into mImage and keeps its
 * bits locked in bmd. Paint copies the visible part, starting at TopLeft, straight from that
 * locked memory. Mouse dragging pans TopLeft, and the wheel changes mScale. Rotations, flips and
 * the tools dialog run on SaveRotateThread, which writes a ".tmp" sibling, replaces the file and
 * reloads it through OpenLePic.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Ultipicture
{
	public partial class Window_Main : Form
	{
		/// <summary>
		/// Full paths of the decodable pictures in the current folder, kept sorted. NewDirectory
		/// rebuilds it and the watcher handlers update it; navigation finds CurrentPath in it with
		/// IndexOf.
		/// </summary>
		private ArrayList FileList;
		/// <summary>
		/// Semicolon-joined decoder patterns from GetDecoders, such as "*.BMP;*.DIB;*.JPG". Every
		/// extension check is a plain substring Contains on an upper-cased extension.
		/// </summary>
		private string ExtensionList;
		private XmlDocument ConfigXml;
		private string ConfigPath = Application.StartupPath+"\\configuration.xml";
		/// <summary>
		/// The position in this array is what the "interpol" config node stores and what the
		/// Context_Interpol items carry as Tag "0" to "4", so the order must match those items.
		/// </summary>
		private InterpolationMode[] Interpol = new InterpolationMode[]{InterpolationMode.HighQualityBicubic,InterpolationMode.HighQualityBilinear,InterpolationMode.Bicubic,InterpolationMode.Bilinear,InterpolationMode.NearestNeighbor};

		/// <summary>
		/// FormatDescription of the decoder matching the extension, for example "JPEG". It picks
		/// the save branch and which menu items are shown.
		/// </summary>
		public string CurrentType;
		public string CurrentPath;

		/// <summary>
		/// Full-size decoded picture, set on the worker thread and released by Dump_Original; null
		/// when nothing is open.
		/// </summary>
		public Image		CurrentPic;

		/// <summary>
		/// When true, Compute fits the picture to the window. When false, mScale is left as the
		/// wheel or the Fit menu set it.
		/// </summary>
		private bool ZoomMode = true;
		private float mScale;
		private Point PrePos = new Point();
		/// <summary>
		/// Offset inside mImage of the first pixel Paint shows. It is clamped to 0 through mImage
		/// size minus window size.
		/// </summary>
		private Point TopLeft = new Point();
		/// <summary>
		/// Always one element of Interpol, so the IndexOf in FormClosing finds it.
		/// </summary>
		private InterpolationMode mInterp;

		/// <summary>
		/// Locked bits of mImage. They are valid exactly while mImage is non-null, and Paint reads
		/// memory through them.
		/// </summary>
		private BitmapData bmd;
		private Bitmap mImage;

		/// <summary>
		/// Indexed by the TIFF Compression tag value minus one: 1 gives none and 5 gives LZW.
		/// </summary>
		private EncoderValue[] cev = new EncoderValue[]{EncoderValue.CompressionNone,EncoderValue.CompressionRle,EncoderValue.CompressionCCITT3,EncoderValue.CompressionCCITT4,EncoderValue.CompressionLZW};
		/// <summary>
		/// Indexed by the Tag of the Context_Transform items and used for JPEG. rf holds the same
		/// four transforms for in-memory rotation; Rotate180FlipX equals a vertical flip.
		/// </summary>
		private EncoderValue[] tev = new EncoderValue[]{EncoderValue.TransformRotate90,EncoderValue.TransformRotate270,EncoderValue.TransformFlipHorizontal,EncoderValue.TransformFlipVertical};
		private RotateFlipType[] rf = new RotateFlipType[]{RotateFlipType.Rotate90FlipNone,RotateFlipType.Rotate270FlipNone,RotateFlipType.RotateNoneFlipX,RotateFlipType.Rotate180FlipX};

		#region Form Constructor
		/// <summary>
		/// Paint fills every pixel itself, with black around the picture, so with Opaque and
		/// AllPaintingInWmPaint the background is never erased first.
		/// </summary>
		public Window_Main()
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.Opaque, true);

			FormState.Maximize(this);
		}
		#endregion
		#region Methods
		#region Update UI
		/// <summary>
		/// Looks up each text by control Name. Separators are skipped by the exact type check, and
		/// one level of drop-down items is translated.
		/// </summary>
		private void UpdateUI()
		{
			this.Text = Local.ResManager.GetString(this.Name);

			foreach(Object Cur in contextMenuStrip1.Items)
			{
				if(Cur.GetType() == typeof(ToolStripMenuItem))
				{
					ToolStripMenuItem TsmItem = (ToolStripMenuItem)Cur;
					TsmItem.Text = Local.ResManager.GetString(TsmItem.Name);

					foreach(ToolStripMenuItem tsiItem in TsmItem.DropDownItems)
					{
						tsiItem.Text = Local.ResManager.GetString(tsiItem.Name);
					}
				}
			}
		}
		#endregion
		#region Get Decoders
		/// <summary>
		/// Starts from null, which string concatenation treats as empty, and joins every decoder
		/// pattern. The trailing ";" is trimmed.
		/// </summary>
		private string GetDecoders()
		{
			string Ext = null;
			foreach(ImageCodecInfo ici in ImageCodecInfo.GetImageDecoders())
			{
				// GDI+ lists patterns such as "*.BMP;*.DIB" in upper case. The later Contains
				// checks on upper-cased extensions rely on this form.
				Ext += ici.FilenameExtension+";";
			}
			return Ext.TrimEnd(';');
		}
		#endregion

		#region Load Window
		/// <summary>
		/// The file list and extensions are built before the config is read. A config that cannot
		/// be read stops the program before anything else runs.
		/// </summary>
		private void MainWindow_Load(object sender, EventArgs e)
		{
			FileList = new ArrayList();
			ExtensionList = GetDecoders();

			ConfigXml = new XmlDocument();
			try
			{
				ConfigXml.Load(ConfigPath);
			}
			catch
			{
				ConfigXml = null;
				MessageBox.Show("Error loading "+ConfigPath);
				Application.Exit();
				return;
			}
			if(!Exif.LoadData())
			{
				// Nothing was read yet, so FormClosing must not write the configuration back.
				ConfigXml = null;
				MessageBox.Show("Error loading "+Exif.DataPath);
				Close();
				return;
			}

			XmlNode Buffer = ConfigXml.DocumentElement.SelectSingleNode("language");
			if(Buffer != null)
			{
				// The config stores an index into Local.Cultures, not a culture name.
				Local.SetLanguage(Local.Cultures[Convert.ToInt32(Buffer.InnerText)]);
			}
			else
			{
				Local.SetLanguage(Local.Culture_enUS);
			}
			UpdateUI();

			Buffer = ConfigXml.DocumentElement.SelectSingleNode("interpol");
			int nInterp;
			if(Buffer != null)
			{
				nInterp = Convert.ToInt32(Buffer.InnerText);
			}
			else
			{
				// Default 4 selects NearestNeighbor and checks Context_Interpol_4.
				nInterp = 4;
			}
			mInterp = Interpol[nInterp];
			((ToolStripMenuItem)Context_Interpol.DropDownItems[nInterp]).Checked = true;
		}
		#endregion
		#region Context menu

		private void Context_Quit_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

		private void Context_Options_Click(object sender, EventArgs e)
		{
			Window_Options dlg = new Window_Options();
			dlg.ShowDialog();
			if(dlg.DialogResult == DialogResult.OK)
			{
				UpdateUI();
			}
			dlg.Dispose();
			dlg=null;
		}

		/// <summary>
		/// CheckOnClick has already toggled Checked before Click runs. Leaving fit mode resets the
		/// zoom to 100%, and the scaled copy is rebuilt either way.
		/// </summary>
		private void Context_Fit_Click(object sender, EventArgs e)
		{
			if(Context_Fit.Checked)
				ZoomMode = true;
			else
			{
				ZoomMode = false;
				mScale = 1f;
			}

			Dump_Scaled();
			Compute();
		}

		/// <summary>
		/// Works like a radio group: only the clicked item stays checked, and its Tag string gives
		/// the Interpol index.
		/// </summary>
		private void Context_Interpol_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			foreach(ToolStripMenuItem C in Context_Interpol.DropDownItems)
			{
				if(C == e.ClickedItem)
				{
					mInterp = Interpol[Convert.ToInt32(C.Tag)];
					C.Checked = true;
				}
				else
				{
					C.Checked = false;
				}
			}

			Dump_Scaled();
			Compute();
		}

		private void Context_About_Click(object sender, EventArgs e)
		{
			Window_About dlg = new Window_About();
			dlg.ShowDialog(this);
			dlg.Dispose();
			dlg = null;
		}
		#endregion
		#region Picture menu
		/// <summary>
		/// Returns null when no encoder has that MIME type.
		/// </summary>
		private ImageCodecInfo GetEncoderInfo(string mimeType)
		{
			foreach(ImageCodecInfo C in ImageCodecInfo.GetImageEncoders())
				if(C.MimeType == mimeType)
					return C;
			return null;
		}

		private void Context_Close_Click(object sender, EventArgs e)
		{
			Reset();
			this.Invalidate();
		}

		/// <summary>
		/// The argument is object[]{bool wantTransform, int index}. The new file is written to
		/// CurrentPath+".tmp" and then replaces the original, with CurrentPic disposed first.
		/// </summary>
		private void SaveRotateThread_DoWork(object sender, DoWorkEventArgs e)
		{
			object[]	Arg = (object[])e.Argument;

			bool wantTransform		= (bool)Arg[0];
			int tindex				= (int)Arg[1];
			string newPath			= CurrentPath+".tmp";

			EncoderParameters ep	= new EncoderParameters(1);
			// The locked scaled copy is released before the original is disposed and its file
			// replaced, on the UI thread, since Paint reads it there and then shows the saving label.
			this.Invoke(new MethodInvoker(delegate { Dump_Scaled(); Invalidate(); }));

			switch(CurrentType)
			{
				case "JPEG":
					ImageCodecInfo ici		= GetEncoderInfo("image/jpeg");
					ep.Param[0]				= new EncoderParameter(Encoder.Transformation, (long)tev[tindex]);

					// For JPEG the encoder applies tev[tindex] while saving. With wantTransform
					// false the transform is applied twice, once into .tmp and again from .tmp
					// back to CurrentPath; Context_Tools passes index 2, a horizontal flip.
					CurrentPic.Save(newPath, ici, ep);
					if(!wantTransform)
					{
						// CurrentPic keeps the file open while it exists, so
						// Dump_Original must come before File.Delete.
						Dump_Original();
						File.Delete(CurrentPath);
						Image Recoded = Image.FromFile(newPath);
						Recoded.Save(CurrentPath,ici,ep);
						Recoded.Dispose();
						Recoded = null;
						File.Delete(newPath);
					}
					else
					{
						Dump_Original();
						File.Delete(CurrentPath);
						File.Move(newPath, CurrentPath);
					}
					break;
				case "TIFF":
					ImageCodecInfo ici2		= GetEncoderInfo("image/tiff");

					if(wantTransform)
						CurrentPic.RotateFlip(rf[tindex]);

					try
					{
						// Reads TIFF tag 0x0103 (Compression). A value of 5 gives cev[4], LZW. A
						// missing tag or a value above 5 throws and lands in the catch.
						ushort Comp = (ushort)Exif.GetPiValue(CurrentPic.GetPropertyItem(0x0103), null).GetValue(0);
						ep.Param[0]				= new EncoderParameter(Encoder.Compression, (long)cev[Comp-1]);

						CurrentPic.Save(newPath, ici2, ep);
					}
					catch
					{
						MessageBox.Show("Error saving file (Check compression type)");
						File.Delete(newPath);

						Dump_Original();
						break;
					}

					Dump_Original();
					File.Delete(CurrentPath);
					File.Move(newPath, CurrentPath);
					break;
				case "PNG":
					if(wantTransform)
						CurrentPic.RotateFlip(rf[tindex]);

					CurrentPic.Save(newPath, ImageFormat.Png);

					Dump_Original();
					File.Delete(CurrentPath);
					File.Move(newPath, CurrentPath);
					break;
				case "BMP":
					// BMP and GIF rotate whatever wantTransform says.
					CurrentPic.RotateFlip(rf[tindex]);
					CurrentPic.Save(newPath, ImageFormat.Bmp);

					Dump_Original();
					File.Delete(CurrentPath);
					File.Move(newPath, CurrentPath);
					break;
				case "GIF":
					CurrentPic.RotateFlip(rf[tindex]);
					CurrentPic.Save(newPath, ImageFormat.Gif);

					Dump_Original();
					File.Delete(CurrentPath);
					File.Move(newPath, CurrentPath);
					break;
				default:
					MessageBox.Show("Saving this format is not supported");

					Dump_Original();
					break;
			}
			ep.Dispose();
		}

		/// <summary>
		/// Runs on the UI thread. After a success DoWork has already disposed CurrentPic, so
		/// OpenLePic decodes the rewritten file.
		/// </summary>
		private void SaveRotateThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Dump_Original cleared CurrentPic, so the saved file is reloaded from disk. After an
			// error the picture is dropped too, and the file is shown as it is on disk.
			if(e.Error != null)
			{
				Dump_Original();
				MessageBox.Show("Error saving file: "+e.Error.Message);
			}
			OpenLePic();
		}

		private void Context_Tools_Click(object sender, EventArgs e)
		{
			// The dialog gets CurrentPic itself. On OK the worker re-saves it, with no in-memory
			// transform for TIFF and PNG.
			Window_Tools dlg = new Window_Tools(CurrentPic);
			dlg.ShowDialog(this);
			if(dlg.DialogResult == DialogResult.OK)
			{
				SaveRotateThread.RunWorkerAsync(new object[]{false, 2});
			}
			dlg.Dispose();
			dlg = null;
			Invalidate();
		}

		private void Context_Transform_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// The item Tag "0" to "3" is the index into tev and rf.
			SaveRotateThread.RunWorkerAsync(new object[]{true, Convert.ToInt32(e.ClickedItem.Tag)});
			this.Invalidate();
		}
		#endregion
		#region Drawing
		/// <summary>
		/// With a 1000x800 window and a 600x400 mImage, IMGRect is (200,200,600,400) and TopLeft is
		/// (0,0). When mImage is larger, IMGRect clips to the client area and TopLeft picks the
		/// part shown.
		/// </summary>
		private void MainWindow_Paint(object sender, PaintEventArgs e)
		{
			if(mImage != null)
			{
				Rectangle IMGRect = new Rectangle((this.Width-bmd.Width)/2, (this.Height-bmd.Height)/2, bmd.Width, bmd.Height);
				IMGRect.Intersect(this.ClientRectangle);
				Rectangle ROLRect = new Rectangle(TopLeft.X, TopLeft.Y, bmd.Width-TopLeft.X, bmd.Height-TopLeft.Y);

				Region bg = new Region(this.ClientRectangle);
				bg.Exclude(IMGRect);
				if(!bg.IsEmpty(e.Graphics))
				{
					e.Graphics.FillRegion(Brushes.Black,bg);
				}
				bg.Dispose();

				// Byte offset of the first visible pixel. For example, Format32bppRgb uses 4 bytes
				// per pixel, so with stride 4000 and TopLeft (10,20) this gives 4000*20+10*4 =
				// 80040.
				int RegionStartByte = bmd.Stride*ROLRect.Y+ROLRect.X*(Image.GetPixelFormatSize(bmd.PixelFormat)/8);

				// This Bitmap wraps the locked memory of mImage with its stride, so it must be
				// used before Dump_Scaled unlocks it. Drawing outside the window is clipped away.
				using (Bitmap PartialBitmap = new Bitmap(ROLRect.Width,	//width of ROL
					ROLRect.Height,	//height of ROL
					bmd.Stride,			//stride of original
					bmd.PixelFormat,	//pixelformat of original
					(IntPtr)((long)bmd.Scan0+RegionStartByte)))	//first pixel needed in the ROL <- WARNING: SCAN0 is an IntPtr but it's VALUE is the pointer address so you need to cast it to long (64 bits) before adding it to the region Start Byte...
				{
					try {
						e.Graphics.DrawImageUnscaled(PartialBitmap, IMGRect.Location);
					}
					catch (Exception exy)
					{
						MessageBox.Show(exy.ToString());
					}
				}
			}
			else
			{
				e.Graphics.FillRectangle(Brushes.Black,e.ClipRectangle);
				// While no scaled image exists and a worker runs, a centered Loading or Saving
				// label names the file.
				if(OpenLePicThread.IsBusy || SaveRotateThread.IsBusy)
				{
					string Label = SaveRotateThread.IsBusy?"Label_Saving":"Label_Loading";
					using (StringFormat drawFormat = new StringFormat())
					{
						drawFormat.Alignment = StringAlignment.Center;
						drawFormat.LineAlignment = StringAlignment.Center;
						e.Graphics.DrawString(Local.ResManager.GetString(Label)+" "+Path.GetFileName(CurrentPath), this.Font, Brushes.GreenYellow, this.ClientRectangle, drawFormat);
					}
				}
			}
		}
		#endregion
		#region Windows methods

		//Method that calculates scaled image size
		private void Compute()
		{
			// Callers release the previous mImage with Dump_Scaled first, because it stays locked.
			if(CurrentPic==null)
				return;

			SizeF ScaledSize = new Size(CurrentPic.Width, CurrentPic.Height);
			if(ZoomMode)
			{
				// For example, a 4000x3000 picture in a 1600x900 window gives min(0.4, 0.3) = 0.3,
				// so mImage is 1200x900. The cap at 1 never enlarges small pictures.
				mScale = Math.Min(this.Width/ScaledSize.Width, this.Height/ScaledSize.Height);
				mScale = Math.Min(mScale, 1f);
			}

			ScaledSize.Width *= mScale;
			ScaledSize.Height *= mScale;

			mImage = new Bitmap((int)ScaledSize.Width, (int)ScaledSize.Height);

			using(Graphics gpx = Graphics.FromImage(mImage))
			{
				try
				{
					gpx.InterpolationMode = mInterp;
					gpx.DrawImage(CurrentPic, 0, 0, ScaledSize.Width, ScaledSize.Height);

					// The bits stay locked for the whole life of mImage, because Paint reads bmd
					// directly. Dump_Scaled unlocks them. 32bpp RGB, since a Bitmap made over
					// locked 24bpp memory draws nothing under libgdiplus.
					bmd				= mImage.LockBits(new Rectangle(0, 0, mImage.Width, mImage.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);

					// Centres a larger image by starting halfway into its overflow. A smaller one
					// starts at 0.
					TopLeft.X		= Math.Max((mImage.Width-this.Width)/2, 0);
					TopLeft.Y		= Math.Max((mImage.Height-this.Height)/2, 0);
				}catch(Exception exy)
				{
					MessageBox.Show(exy.ToString());
				}
			}
			this.Invalidate();
		}
		#endregion
		#region Free memory
		private void Dump_Scaled()
		{
			if(mImage!=null)
			{
				// Unlocking must come before Dispose, since bmd belongs to mImage.
				mImage.UnlockBits(bmd);
				mImage.Dispose();
				mImage = null;
			}
		}

		private void Dump_Original()
		{
			if(CurrentPic!=null)
			{
				CurrentPic.Dispose();
				CurrentPic = null;
			}
		}

		/// <summary>
		/// Releases both images and hides the items that need an open picture.
		/// OpenLePicThread_RunWorkerCompleted shows them again.
		/// </summary>
		private void Reset()
		{
			Dump_Scaled();
			Dump_Original();
			Context_Close.Visible = false;
			Context_Sep0.Visible = false;

			Context_Tools.Visible = false;
			Context_Del.Visible = false;
			Context_Transform.Visible = false;
		}
		#endregion

		private void MainWindow_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left & mImage!=null)
			{
				PrePos.X = e.X;
				PrePos.Y = e.Y;
				this.Cursor = Cursors.SizeAll;
			}
		}

		private void MainWindow_MouseMove(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left & mImage!=null)
			{
				// Dragging the mouse 30 pixels left raises TopLeft.X by 30, clamped so the view
				// never passes the image edge.
				TopLeft.X = Math.Max(0, TopLeft.X + PrePos.X - e.X);
				TopLeft.X = Math.Min(TopLeft.X, Math.Max(0,mImage.Width-this.Width));

				TopLeft.Y = Math.Max(0, TopLeft.Y + PrePos.Y - e.Y);
				TopLeft.Y = Math.Min(TopLeft.Y, Math.Max(0,mImage.Height-this.Height));
				this.Invalidate();

				PrePos.X = e.X;
				PrePos.Y = e.Y;
			}
		}

		private void MainWindow_MouseUp(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left & mImage!=null)
			{
				// Resetting PrePos ends the drag. MouseMove only pans while the left button is
				// held.
				PrePos.X = 0;
				PrePos.Y = 0;
				this.Cursor = Cursors.Default;
			}
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// Keeps menu actions from starting a second run of a busy worker.
			if(OpenLePicThread.IsBusy || SaveRotateThread.IsBusy)
				e.Cancel = true;
		}

		private void MainWindow_MouseWheel(object sender, MouseEventArgs e)
		{
			if(CurrentPic==null)
				return;
			if(OpenLePicThread.IsBusy || SaveRotateThread.IsBusy)
				return;
			float Base = mScale;

			// One wheel notch of 120 adds 0.1, so 0.3 becomes 0.4. The scale stays within 0.1 to
			// 2, and the fit mode is turned off.
			float Max = Math.Min(Base+(e.Delta/1200f), 2f);
			mScale = Math.Max(Max, 0.1f);
			if(Context_Fit.Checked)
			{
				Context_Fit.Checked = false;
				ZoomMode = false;
			}

			Dump_Scaled();
			Compute();
		}
		#endregion
		#region File Handling
		private void MainWindow_DragEnter(object sender, DragEventArgs e)
		{
			// Refuses drops while a worker runs, because loading would start a busy worker.
			if(e.Data.GetDataPresent(DataFormats.FileDrop) && !OpenLePicThread.IsBusy && !SaveRotateThread.IsBusy)
				e.Effect = DragDropEffects.All;
			else
				e.Effect = DragDropEffects.None;
		}

		private void MainWindow_DragDrop(object sender, DragEventArgs e)
		{
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
			// Only a single dropped file is opened. Its extension, such as ".JPG", must occur in
			// ExtensionList.
			if(files.Length==1)
			{
				if(ExtensionList.Contains(Path.GetExtension(files[0]).ToUpper()))
				{
					NewDirectory(Path.GetDirectoryName(files[0]));
					LoadLePic(files[0]);
				}
			}
		}

		private void Context_Open_Click(object sender, EventArgs e)
		{
			OpenFileDialog fd = new OpenFileDialog();
			// The first filter joins all patterns, and FilterIndex 1 (one-based) selects it. Each
			// decoder then adds an entry like "JPEG (*.JPG, *.JPEG)|*.JPG;*.JPEG".
			string Decoders = "All suported pictures|"+ExtensionList;
			foreach (ImageCodecInfo ici in ImageCodecInfo.GetImageDecoders())
			{
				Decoders+="|"+ici.FormatDescription+" ("+ici.FilenameExtension.Replace(";",", ")+")|"+ici.FilenameExtension;
			}

			fd.Filter = Decoders;
			fd.FilterIndex = 1;

			if(fd.ShowDialog()==DialogResult.OK)
			{
				NewDirectory(Path.GetDirectoryName(fd.FileName));
				LoadLePic(fd.FileName);
			}
			fd.Dispose();
			fd=null;
		}

		private void MainWindow_KeyDown(object sender, KeyEventArgs e)
		{
			if(OpenLePicThread.IsBusy || SaveRotateThread.IsBusy)
				return;
			int index = FileList.IndexOf(CurrentPath);
			if(e.KeyCode == Keys.Right)
			{
				if(CurrentPic==null)
					return;

				// Wraps around: from the last file, index becomes -1 so FileList[0] loads. Left
				// from index 0 loads FileList[Count-1].
				if(index == FileList.Count-1)
					index = -1;

				LoadLePic((string)FileList[index+1]);
			}
			if(e.KeyCode == Keys.Left)
			{
				if(CurrentPic==null)
					return;

				if(index == 0)
					index = FileList.Count;

				LoadLePic((string)FileList[index-1]);
			}
			if(e.KeyCode == Keys.Escape)
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// After RemoveAt the same index names the next file. In a list of 3, deleting index 2
		/// leaves 2 files and wraps to 0. The later watcher Deleted event finds the path gone, and
		/// ArrayList.Remove ignores a missing item.
		/// </summary>
		private void Context_Del_Click(object sender, EventArgs e)
		{
			if(CurrentPic==null)
				return;
			// Reset disposes the picture, which holds the file open, so the delete can succeed.
			Reset();
			File.Delete(CurrentPath);
			int	index = FileList.IndexOf(CurrentPath);
			FileList.RemoveAt(index);
			if(FileList.Count==0)
			{
				Invalidate();
				return;
			}

			if(index==FileList.Count)
				index=0;
			LoadLePic((string)FileList[index]);
		}

		#region FileManager
		/// <summary>
		/// Also points fileSystemWatcher1 at the folder, so later changes there keep FileList
		/// current.
		/// </summary>
		private void NewDirectory(string dirName)
		{
			FileList.Clear();
			// The same check as the fileSystemWatcher1 handlers, since GetFiles patterns are
			// case-sensitive on some systems. A file with no extension is left out.
			foreach(string FilePath in Directory.GetFiles(dirName))
			{
				string Ext = Path.GetExtension(FilePath).ToUpper();
				if(Ext != "" && ExtensionList.Contains(Ext))
					FileList.Add(FilePath);
			}
			FileList.Sort();
			fileSystemWatcher1.Path = dirName;
		}

		/// <summary>
		/// The watcher raises events on the UI thread (SynchronizingObject is the form), so
		/// FileList is only touched there.
		/// </summary>
		private void fileSystemWatcher1_Created(object sender, FileSystemEventArgs e)
		{
			if(ExtensionList.Contains(Path.GetExtension(e.FullPath).ToUpper()))
			{
				FileList.Add(e.FullPath);
				FileList.Sort();
			}
		}

		private void fileSystemWatcher1_Deleted(object sender, FileSystemEventArgs e)
		{
			if(ExtensionList.Contains(Path.GetExtension(e.FullPath).ToUpper()))
			{
				FileList.Remove(e.FullPath);
			}
		}

		private void fileSystemWatcher1_Renamed(object sender, RenamedEventArgs e)
		{
			// The old name is removed whatever its extension. The new one is added only if
			// decodable.
			FileList.Remove(e.OldFullPath);
			if(ExtensionList.Contains(Path.GetExtension(e.FullPath).ToUpper()))
				FileList.Add(e.FullPath);
			FileList.Sort();
		}

		#endregion

		/// <summary>
		/// Reset must run while CurrentPath still names the old file, before the worker decodes the
		/// new one.
		/// </summary>
		private void LoadLePic(string ImgPath)
		{
			Reset();
			CurrentPath = ImgPath;

			OpenLePic();
		}
		private void OpenLePic()
		{
			// RunWorkerAsync throws InvalidOperationException when the worker is already busy.
			OpenLePicThread.RunWorkerAsync();
			this.Invalidate();
		}

		private void OpenLePicThread_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// The image is read from the path, since libgdiplus gives no property items to an
				// image read from a stream.
				CurrentPic = Image.FromFile(CurrentPath);
			}
			catch
			{
				// Setting Cancel makes RunWorkerCompleted see Cancelled, which leaves the picture
				// items hidden.
				e.Cancel = true;
			}
		}

		public void OpenLePicThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if(e.Cancelled)
			{
				Invalidate();
				MessageBox.Show("error loading image");
				return;
			}

			// The last decoder whose patterns contain the extension sets CurrentType.
			foreach(ImageCodecInfo ici in ImageCodecInfo.GetImageDecoders())
				if(ici.FilenameExtension.Contains(Path.GetExtension(CurrentPath).ToUpper()))
					CurrentType = ici.FormatDescription;

			if(CurrentType=="JPEG" | CurrentType=="TIFF" | CurrentType=="PNG")
			{
				Context_Tools.Visible = true;
			}
			// Hidden for JPEG sizes that are not multiples of 16. A width of 1000 gives 62.5
			// against 62, so the item is hidden; 1024 gives 64 both ways.
			if(CurrentType=="JPEG" && (CurrentPic.Height/16.0 != CurrentPic.Height/16 || CurrentPic.Width/16.0 != CurrentPic.Width/16))
			{
				Context_Transform.Visible = false;
			}
			else
			{
				Context_Transform.Visible = true;
			}
			Context_Close.Visible = true;
			Context_Sep0.Visible = true;
			Context_Del.Visible = true;

			Compute();
		}

		private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing waits for both workers, because they use CurrentPic and the form.
			if(OpenLePicThread.IsBusy||SaveRotateThread.IsBusy){
				e.Cancel = true;
				return;
			}
			Dump_Scaled();
			Dump_Original();

			OpenLePicThread.Dispose();	OpenLePicThread		= null;
			SaveRotateThread.Dispose();	SaveRotateThread	= null;

			FileList.Clear();
			FileList = null;

			// ConfigXml is null after a failed load, so nothing is written then. Only nodes
			// already in the file are updated, as indices into Interpol and Local.Cultures.
			if(ConfigXml!=null)
			{
				XmlNode Buffer = ConfigXml.DocumentElement.SelectSingleNode("interpol");
				if(Buffer != null)
				{
					Buffer.InnerText = Array.IndexOf(Interpol, mInterp).ToString();
				}
				Buffer = ConfigXml.DocumentElement.SelectSingleNode("language");
				if(Buffer != null)
				{
					Buffer.InnerText = Array.IndexOf(Local.Cultures, Local.GetLanguage()).ToString();
				}
				ConfigXml.Save(ConfigPath);
			}
		}
		#endregion
	}
}
