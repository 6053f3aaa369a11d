/*
 * Shared static helpers: the product name, pack URIs for embedded resources, and length
 * conversions between millimetres, centimetres, inches and DPI-dependent pixels. It also wraps two
 * native checks, for connectivity and admin rights, and provides string encryption. ConvertTo
 * dispatches on the source unit to a helper that switches on the target; pixel cases read
 * MainWindow.Card.DPI, so MainWindow must be set first. EncryptString and DecryptString derive
 * their key and IV from the current Windows user name through GetInitializeKey and
 * GetInitializeVector.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace EasyCreateCard4
{
	/// <summary>
	/// Class of utilities methodes.
	/// </summary>
	public static class Utils
	{
		#region Variables

		/// <summary>
		/// Assigned from outside; only the pixel conversions read it, through Card.DPI.
		/// </summary>
		public static MainWindow MainWindow{ get; set; }
		private static string assemblyName;
		#endregion

		#region Methods

		public static string ProjectName()
		{
			return "Easy Create Card 4.0";
		}

		public static Uri GetUriPath(string path)
		{
			string u = "pack://application:,,,/" + AssemblyName + ";component/" + path;
			return new Uri(u);
		}

		private static string AssemblyName
		{
			get
			{
				// Computed once and cached; Assembly.ToString returns the full display name, and
				// the text before its first comma is the simple name.
				if (assemblyName == null)
				{
					Assembly assembly = typeof(Utils).Assembly;
					assemblyName = assembly.ToString().Split(new char[] { ',' })[0];
				}
				return assemblyName;
			}
		}

		/// <summary>
		/// Convert mm length to dpi length
		/// </summary>
		/// <param name="value">mm</param>
		/// <param name="dpi">dpi</param>
		/// <returns>new dpi length</returns>
		public static double GetDpiLength(double value, double dpi)
		{
			// Example: 25.4 mm at 96 DPI gives 25.4 / 10 * 0.3937 ≈ 1.0, then * 2 * 96 ≈ 192.
			// GetCmLength divides by the same factor 2, so round trips stay consistent.
			double length = value / 10 * 0.3937 * 2 * dpi;
			return length;
		}

		/// <summary>
		/// Convert dpi to cm
		/// </summary>
		/// <param name="value">dpi length</param>
		/// <param name="dpi">dpi</param>
		/// <returns>new cm length</returns>
		public static double GetCmLength(double value, double dpi)
		{
			// Inverse of GetDpiLength, rounded to two decimals: 192 at 96 DPI gives 192 / 0.3937 /
			// 2 / 96 ≈ 2.54.
			double length = value / 0.3937d / 2d / dpi;
			return Math.Round(length * 100) / 100;
		}

		/// <summary>
		/// Know if there is a connection with internet
		/// </summary>
		/// <returns>True if there is a connection, false otherwise</returns>
		public static bool IsConnected()
		{
			int Desc;
			// The connection-flags out value is discarded; only the boolean result is returned.
			return InternetGetConnectedState(out Desc, 0);
		}
		/// <summary>
		/// Know if program executed as admin
		/// </summary>
		/// <returns>True if Admin, false otherwise</returns>
		public static bool HaveAdminRights()
		{
			// Any nonzero return from IsNTAdmin counts as administrator.
			if (IsNTAdmin(0, 0) != 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Replaces each listed accented letter or punctuation mark with 'x', one character for
		/// one, so the length is unchanged; GetInitializeVector relies on this when it tests
		/// Environment.UserName.Length instead of the replaced string.
		/// </summary>
		private static string ReplaceAccents(string _value)
		{
			_value = _value.Replace('é', 'x');
			_value = _value.Replace('è', 'x');
			_value = _value.Replace('ê', 'x');
			_value = _value.Replace('à', 'x');
			_value = _value.Replace('ù', 'x');
			_value = _value.Replace('ô', 'x');
			_value = _value.Replace('&', 'x');
			_value = _value.Replace('"', 'x');
			_value = _value.Replace('\'', 'x');
			_value = _value.Replace('(', 'x');
			_value = _value.Replace('-', 'x');
			_value = _value.Replace('_', 'x');
			_value = _value.Replace('ç', 'x');
			_value = _value.Replace(')', 'x');
			_value = _value.Replace('=', 'x');
			_value = _value.Replace('@', 'x');
			return _value;
		}

		/// <summary>
		/// Builds the key text from the user name: a slice of the replaced name, lowercased for
		/// shorter names, followed by the tail of the constant so the total matches the constant's
		/// length. Example: a 12-character name gives start 12 / 6 = 2 (integer division runs
		/// before Math.Round) and length 10. The result is those 10 characters plus the constant
		/// without its first 10.
		/// </summary>
		public static string GetInitializeKey()
		{
			string key = "KEY_PLACEHOLDER_0123456789ABCDEF";
			string userName = Environment.UserName;
			userName = ReplaceAccents(userName);
			string truncatedUserName;
			if (userName.Length <= 32)
			{
				truncatedUserName = userName.Substring((int)(Math.Round((double)(userName.Length / 6))), (int)Math.Round((double)(userName.Length - 2)));
				truncatedUserName = truncatedUserName.ToLower();
			}
			else
			{
				// Longer names take 15 characters from the midpoint and are not lowercased.
				truncatedUserName = userName.Substring((int)(Math.Round((double)(userName.Length / 2))), 15);
			}
			key = key.Substring(truncatedUserName.Length, key.Length - truncatedUserName.Length);
			truncatedUserName = truncatedUserName + key;
			return truncatedUserName;
		}

		/// <summary>
		/// Same scheme as GetInitializeKey against the shorter IV constant: names of up to 16
		/// characters use the slice starting at length / 6, and longer ones take 8 characters from
		/// the midpoint.
		/// </summary>
		public static string GetInitializeVector()
		{
			string vector = "IV_PLACEHOLDER_0";
			string userName = Environment.UserName;
			userName = ReplaceAccents(userName);
			string truncatedUserName = "";
			if (Environment.UserName.Length <= 16)
			{
				truncatedUserName = userName.Substring((int)(Math.Round((double)(userName.Length / 6))), (int)Math.Round((double)(userName.Length - 2)));
				truncatedUserName = truncatedUserName.ToLower();
			}
			else
			{
				truncatedUserName = userName.Substring((int)(Math.Round((double)(userName.Length / 2))), 8);
			}
			vector = vector.Substring(truncatedUserName.Length, vector.Length - truncatedUserName.Length);
			truncatedUserName = truncatedUserName + vector;
			return truncatedUserName;
		}

		[DllImport("Wininet.dll")]
		private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);
		[DllImport("advpack.dll")]
		private extern static int IsNTAdmin(int dwReserved, int lpdwReserved);

		/// <summary>
		/// Encrypts the UTF-8 bytes with Rijndael in CBC mode, using the user-derived key and IV
		/// and the class's default padding, and returns Base64. Because the key comes from the user
		/// name, DecryptString reproduces it only under a matching name.
		/// </summary>
		public static string EncryptString(string textToDecrypt)
		{
			byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(textToDecrypt);
			byte[] Key = Encoding.UTF8.GetBytes(GetInitializeKey());  //private key 1
			byte[] IV = Encoding.UTF8.GetBytes(GetInitializeVector());	//private key 2	

			RijndaelManaged myRijndael = new RijndaelManaged();
			myRijndael.Mode = CipherMode.CBC;
			ICryptoTransform transform = myRijndael.CreateEncryptor(Key, IV);
			MemoryStream memStream = new MemoryStream();
			CryptoStream crypStream = new CryptoStream(memStream, transform, CryptoStreamMode.Write);
			crypStream.Write(toEncryptArray, 0, toEncryptArray.Length);
			// FlushFinalBlock writes the padded last block; reading memStream before this would
			// leave that block out.
			crypStream.FlushFinalBlock();
			byte[] resultArray = memStream.ToArray();
			memStream.Close();
			crypStream.Close();
			return Convert.ToBase64String(resultArray);
		}

		public static string DecryptString(string textToEncrypt)
		{
			// The input must be Base64, or Convert.FromBase64String throws before any decryption.
			byte[] toEncryptArray = Convert.FromBase64String(textToEncrypt);

			byte[] Key = Encoding.UTF8.GetBytes(GetInitializeKey());  //private key 1
			byte[] IV = Encoding.UTF8.GetBytes(GetInitializeVector());	//private key 2

			RijndaelManaged myRijndael = new RijndaelManaged();
			myRijndael.Mode = CipherMode.CBC;
			ICryptoTransform transform = myRijndael.CreateDecryptor(Key, IV);
			MemoryStream memStream = new MemoryStream(toEncryptArray);
			CryptoStream crypStream = new CryptoStream(memStream, transform, CryptoStreamMode.Read);
			// The buffer is sized to the ciphertext, which with padding is longer than the
			// plaintext; decryptedCount limits decoding to the bytes actually produced.
			byte[] resultArray = new byte[toEncryptArray.Length];
			int decryptedCount = crypStream.Read(resultArray, 0, resultArray.Length);
			memStream.Close();
			crypStream.Close();
			return UTF8Encoding.UTF8.GetString(resultArray, 0, decryptedCount);
		}

		/// <summary>
		/// Two-step dispatch: the source unit picks a helper, which then switches on the target; a
		/// unit matched by neither switch leaves the result at 0.
		/// </summary>
		public static double ConvertTo(Units input, Units output, double value)
		{
			double result = 0;
			switch (input)
			{
				case Units.Millimeter:
					result = Utils.MillimeterToUnit(output, value);
					break;
				case Units.Centimeter:
					result = Utils.CentimeterToUnit(output, value);
					break;
				case Units.Inch:
					result = Utils.InchToUnit(output, value);
					break;
				case Units.Pixel:
					result = Utils.PixelToUnit(output, value);
					break;
			}
			return result;
		}

		private static double MillimeterToUnit(Units output, double value)
		{
			double result = 0;
			switch (output)
			{
				case Units.Millimeter:
					result = value;
					break;
				case Units.Centimeter:
					result = value / 10;
					break;
				case Units.Inch:
					// Millimetres divided by 10 give centimetres, and dividing by 2.54 then gives
					// inches, so 25.4 mm becomes about 1 inch.
					result = value / 10 / 2.54f;
					break;
				case Units.Pixel:
					result = GetDpiLength(value, MainWindow.Card.DPI);
					break;
			}
			return result;
		}

		private static double CentimeterToUnit(Units output, double value)
		{
			double result = 0;
			switch (output)
			{
				case Units.Millimeter:
					result = value * 10;
					break;
				case Units.Centimeter:
					result = value;
					break;
				case Units.Inch:
					result = value / 2.54f;
					break;
				case Units.Pixel:
					// Centimetres go through the millimetre formula, so 2.54 cm at 96 DPI becomes
					// GetDpiLength(25.4, 96) ≈ 192.
					result = GetDpiLength(value * 10, MainWindow.Card.DPI);
					break;
			}
			return result;
		}

		private static double InchToUnit(Units output, double value)
		{
			double result = 0;
			switch (output)
			{
				case Units.Millimeter:
					result = value * 2.54f * 10;
					break;
				case Units.Centimeter:
					result = value * 2.54f;
					break;
				case Units.Inch:
					result = value;
					break;
				case Units.Pixel:
					// Inches are first turned into millimetres (× 2.54 × 10) before the DPI
					// formula.
					result = GetDpiLength(value * 10 * 2.54f, MainWindow.Card.DPI);
					break;
			}
			return result;
		}

		private static double PixelToUnit(Units output, double value)
		{
			double result = 0;
			switch (output)
			{
				case Units.Millimeter:
					// Pixel results pass through GetCmLength and inherit its two-decimal rounding
					// in centimetres, so millimetres come out in steps of 0.1.
					result = GetCmLength(value, MainWindow.Card.DPI) * 10;
					break;
				case Units.Centimeter:
					result = GetCmLength(value, MainWindow.Card.DPI);
					break;
				case Units.Inch:
					result = GetCmLength(value, MainWindow.Card.DPI) / 2.54f;
					break;
				case Units.Pixel:
					result = value;
					break;
			}
			return result;
		}
		#endregion
	}
}
