using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Ultipicture
{
	/// <summary>
	/// The EXIF tag data file, and the decoding and encoding of property item values. Values are
	/// little-endian, as GDI+ hands them over.
	/// </summary>
	public static class Exif
	{
		public static string DataPath = Application.StartupPath+"\\exif.xml";
		public static XmlDocument DataXml;

		/// <summary>
		/// Loads the tag data file into DataXml. false when it is missing or not valid XML.
		/// </summary>
		public static bool LoadData()
		{
			DataXml = new XmlDocument();
			try
			{
				DataXml.Load(DataPath);
			}
			catch
			{
				DataXml = null;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Decodes Value by the item's Type: 2 gives char[] without the closing NULs, 3 ushort[],
		/// 4 uint[], 9 int[], 5 and 10 numerator/denominator pairs (uint[] or int[] of two), and
		/// 1, 7 and any other type byte[]. node is the tag's entry in the data file, or null.
		/// </summary>
		public static Array GetPiValue(PropertyItem p, XmlNode node)
		{
			byte[] v = p.Value;
			switch(p.Type)
			{
				case 2:
					return Encoding.ASCII.GetString(v).TrimEnd('\0').ToCharArray();
				case 3:
					return Read(v, 2, BitConverter.ToUInt16);
				case 4:
					return Read(v, 4, BitConverter.ToUInt32);
				case 5:
					return Read(v, 8, (b, i) => new uint[]{BitConverter.ToUInt32(b, i), BitConverter.ToUInt32(b, i+4)});
				case 9:
					return Read(v, 4, BitConverter.ToInt32);
				case 10:
					return Read(v, 8, (b, i) => new int[]{BitConverter.ToInt32(b, i), BitConverter.ToInt32(b, i+4)});
				default:
					return v;
			}
		}

		private static T[] Read<T>(byte[] v, int size, Func<byte[], int, T> read)
		{
			T[] values = new T[v.Length/size];
			for(int i = 0; i < values.Length; i++)
				values[i] = read(v, i*size);
			return values;
		}

		/// <summary>
		/// The text of a value, which is also the id of its meaning in the data file: ASCII as its
		/// text, numbers in decimal separated by a space, rationals as numerator/denominator.
		/// </summary>
		public static string Stringize(Array a)
		{
			if(a is char[])
				return new string((char[])a);

			string[] parts = new string[a.Length];
			for(int i = 0; i < a.Length; i++)
			{
				Array pair = a.GetValue(i) as Array;
				parts[i] = pair != null ? pair.GetValue(0)+"/"+pair.GetValue(1) : Convert.ToString(a.GetValue(i), CultureInfo.InvariantCulture);
			}
			return string.Join(" ", parts);
		}

		/// <summary>
		/// The reverse of Stringize: writes Value and Len from the text by the item's Type. The
		/// UserComment (0x9286) takes plain text, written after the "ASCII" character code. Text
		/// that does not parse for the type leaves the item as it was and returns false.
		/// </summary>
		public static bool SetPiValue(PropertyItem p, string text, XmlNode node)
		{
			string[] parts = text.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
			byte[] v;
			try
			{
				switch(p.Type)
				{
					case 2:
						v = Encoding.ASCII.GetBytes(text+"\0");
						break;
					case 3:
						v = Write(parts, s => BitConverter.GetBytes(ushort.Parse(s, CultureInfo.InvariantCulture)));
						break;
					case 4:
						v = Write(parts, s => BitConverter.GetBytes(uint.Parse(s, CultureInfo.InvariantCulture)));
						break;
					case 5:
						v = Write(parts, s => Write(Fraction(s), n => BitConverter.GetBytes(uint.Parse(n, CultureInfo.InvariantCulture))));
						break;
					case 9:
						v = Write(parts, s => BitConverter.GetBytes(int.Parse(s, CultureInfo.InvariantCulture)));
						break;
					case 10:
						v = Write(parts, s => Write(Fraction(s), n => BitConverter.GetBytes(int.Parse(n, CultureInfo.InvariantCulture))));
						break;
					default:
						if(p.Id == 0x9286)
							v = Encoding.ASCII.GetBytes("ASCII\0\0\0"+text);
						else
							v = Write(parts, s => new byte[]{byte.Parse(s, CultureInfo.InvariantCulture)});
						break;
				}
			}
			catch
			{
				return false;
			}
			p.Value = v;
			p.Len = v.Length;
			return true;
		}

		private static byte[] Write(string[] parts, Func<string, byte[]> encode)
		{
			List<byte> bytes = new List<byte>();
			foreach(string s in parts)
				bytes.AddRange(encode(s));
			return bytes.ToArray();
		}

		/// <summary>
		/// "3/10" gives {"3", "10"}; anything but two parts throws.
		/// </summary>
		private static string[] Fraction(string s)
		{
			string[] nd = s.Split('/');
			if(nd.Length != 2)
				throw new FormatException(s);
			return nd;
		}
	}
}
