/*
 * Tests the EXIF tools window end to end, and Exif's value conversions directly. The window test
 * works on a copied sample picture with an added thumbnail tag. A callback, run once the window
 * appears, reads, selects, applies and saves, and the results are checked after it has closed. The
 * conversion tests build property items by hand and check the round trip, what rejected text
 * leaves behind, and how a user comment is written.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;

namespace Ultipicture.Tests
{
	public class ExifTests
	{
		[Fact]
		public void Tools_lists_the_tags_applies_a_meaning_and_saves()
		{
			string path = Path.Combine(Ui.Folder(), "exif.jpg");
			// Works on a copy so that the save at the end rewrites the copy; the bytes read next
			// are compared with the saved file at the end.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exif.jpg"), path);
			byte[] original = File.ReadAllBytes(path);
			Window_Main w = Ui.Start();
			Ui.Open(w, path);
			using (MemoryStream thumb = new MemoryStream())
			using (Bitmap small = new Bitmap(16, 12)) {
				small.Save(thumb, ImageFormat.Jpeg);
				// Adds a ThumbnailData tag of type 1 (bytes) holding a real 16 by 12 JPEG, so the
				// window has a thumbnail to show.
				w.CurrentPic.SetPropertyItem(Item(0x501B, 1, thumb.ToArray()));
			}
			string[] names = null;
			string comment = null, meaning = null, thumbName = null;
			Image thumbImage = null;
			bool thumbShown = false;
			ushort orientation = 0;
			Ui.WhenShown(f =>
			{
				ListView list = Ui.Get<ListView>(f, "LV_Exif");
				names = list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
				// Focusing and selecting the row whose first column is the hex id is what makes
				// the window show that tag's value, details and meanings.
				Func<string, ListViewItem> select = id =>
				{
					ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Text == id);
					item.Focused = true;
					item.Selected = true;
					return item;
				};
				select("0x9286");
				comment = Ui.Get<TextBox>(f, "TextBox_Disp_Value").Text;
				select("0x501B");
				thumbName = Ui.Get<ListView>(f, "LV_Details").Items[1].SubItems[1].Text;
				PictureBox box = Ui.Get<PictureBox>(f, "PictureBox_Thumb");
				thumbShown = box.Visible;
				thumbImage = (Image)box.Image.Clone();
				select("0x0112");
				ComboBox means = Ui.Get<ComboBox>(f, "ComboBox_Disp_Means");
				means.SelectedItem = "Right top (rotated 90 clockwise)";
				Ui.Get<Button>(f, "Button_Apply").PerformClick();
				meaning = means.Text;
				// Reads the tag back from the window's own image, so the check covers what Apply
				// wrote and not only the combo box text.
				orientation = BitConverter.ToUInt16(Ui.Get<Image>(f, "LePic").GetPropertyItem(0x0112).Value, 0);
				Ui.Get<Button>(f, "Button_Save").PerformClick();
			});
			Ui.Call(w, "Context_Tools_Click", null, EventArgs.Empty);
			Ui.Pump(w);
			Assert.Contains("0x010F Make", names);
			Assert.Contains("0x0112 Orientation", names);
			Assert.Equal("hello", comment);
			Assert.Equal("ThumbnailData", thumbName);
			Assert.True(thumbShown);
			Assert.Equal(new Size(16, 12), thumbImage.Size);
			Assert.Equal(PixelFormat.Format32bppArgb, thumbImage.PixelFormat);
			Assert.Equal("Right top (rotated 90 clockwise)", meaning);
			Assert.Equal(6, orientation);
			Assert.NotEqual(original, File.ReadAllBytes(path));
			Assert.NotNull(w.CurrentPic);
			w.Close();
		}

		/// <summary>
		/// PropertyItem has no public constructor, so an empty instance is made and filled, with
		/// Len kept equal to the value's length.
		/// </summary>
		static PropertyItem Item(int id, short type, byte[] value)
		{
			PropertyItem p = (PropertyItem)FormatterServices.GetUninitializedObject(typeof(PropertyItem));
			p.Id = id;
			p.Type = type;
			p.Value = value;
			p.Len = value.Length;
			return p;
		}

		/// <summary>
		/// Each row gives a type, its text and its little-endian bytes. For type 3, "1 513" gives 1
		/// as 01 00 and 513 (0x0201) as 01 02. For type 10, "-1/3" gives -1 as four 255s, then 3 as
		/// 03 00 00 00.
		/// </summary>
		[Theory]
		[InlineData(1, "7 255", new byte[] { 7, 255 })]
		[InlineData(2, "Tester", new byte[] { 84, 101, 115, 116, 101, 114, 0 })]
		[InlineData(3, "1 513", new byte[] { 1, 0, 1, 2 })]
		[InlineData(4, "65536", new byte[] { 0, 0, 1, 0 })]
		[InlineData(5, "1/2 3/4", new byte[] { 1, 0, 0, 0, 2, 0, 0, 0, 3, 0, 0, 0, 4, 0, 0, 0 })]
		[InlineData(7, "48 50 51 48", new byte[] { 48, 50, 51, 48 })]
		[InlineData(9, "-2", new byte[] { 254, 255, 255, 255 })]
		[InlineData(10, "-1/3", new byte[] { 255, 255, 255, 255, 3, 0, 0, 0 })]
		public void Each_type_decodes_and_writes_back_the_same_bytes(short type, string text, byte[] value)
		{
			PropertyItem p = Item(0x9000, type, value);
			Assert.Equal(text, Exif.Stringize(Exif.GetPiValue(p, null)));
			// Emptying Value first proves that SetPiValue builds the bytes from the text alone.
			p.Value = new byte[0];
			Assert.True(Exif.SetPiValue(p, text, null));
			Assert.Equal(value, p.Value);
			Assert.Equal(value.Length, p.Len);
		}

		/// <summary>
		/// "6 x" fails on the x, "70000" is above the ushort limit of 65535, and "1" has no slash
		/// for a rational. The value is unchanged because Value is assigned only after every part
		/// has parsed.
		/// </summary>
		[Theory]
		[InlineData(3, "6 x")]
		[InlineData(3, "70000")]
		[InlineData(5, "1")]
		public void Text_that_does_not_parse_leaves_the_value(short type, string text)
		{
			PropertyItem p = Item(0x0112, type, new byte[] { 1, 0, 0, 0, 1, 0, 0, 0 });
			Assert.False(Exif.SetPiValue(p, text, null));
			Assert.Equal(new byte[] { 1, 0, 0, 0, 1, 0, 0, 0 }, p.Value);
		}

		[Fact]
		public void UserComment_is_written_as_ASCII_text()
		{
			// Type 7 would otherwise take byte numbers. For 0x9286 the bytes are "ASCII" and three
			// NULs, then the text with no closing NUL.
			PropertyItem p = Item(0x9286, 7, new byte[0]);
			Assert.True(Exif.SetPiValue(p, "hi", null));
			Assert.Equal(new byte[] { 65, 83, 67, 73, 73, 0, 0, 0, 104, 105 }, p.Value);
		}
	}
}
