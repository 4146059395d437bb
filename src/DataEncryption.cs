using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The save format's encoding: GlobeData_UI keeps every PlayerPrefs key and value as
/// EncryptDES(text, key). DES in CBC mode with PKCS7 padding; the 8-byte key and IV are both the
/// UTF-8 bytes of the key string, cut to 8 or padded with zeros. The output is Base64, so the same
/// text and key always give the same string; "" stays "".
/// </summary>
public class DataEncryption
{
	public static string EncryptDES(string encryptString, string encryptKey)
	{
		if (string.IsNullOrEmpty(encryptString))
		{
			return string.Empty;
		}
		byte[] keyBytes = getKeyBytes(encryptKey);
		byte[] inputBytes = Encoding.UTF8.GetBytes(encryptString);
		using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
		using (MemoryStream ms = new MemoryStream())
		{
			using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(keyBytes, keyBytes), CryptoStreamMode.Write))
			{
				cs.Write(inputBytes, 0, inputBytes.Length);
				cs.FlushFinalBlock();
			}
			return Convert.ToBase64String(ms.ToArray());
		}
	}

	/// <summary>
	/// The text that EncryptDES gave decryptString; "" for "" and for a string that is not such a
	/// text (not Base64, or another key), as a value that was never saved.
	/// </summary>
	public static string DecryptDES(string decryptString, string decryptKey)
	{
		if (string.IsNullOrEmpty(decryptString))
		{
			return string.Empty;
		}
		byte[] keyBytes = getKeyBytes(decryptKey);
		try
		{
			byte[] inputBytes = Convert.FromBase64String(decryptString);
			using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
			using (MemoryStream ms = new MemoryStream())
			{
				using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(keyBytes, keyBytes), CryptoStreamMode.Write))
				{
					cs.Write(inputBytes, 0, inputBytes.Length);
					cs.FlushFinalBlock();
				}
				return Encoding.UTF8.GetString(ms.ToArray());
			}
		}
		catch (FormatException)
		{
			return string.Empty;
		}
		catch (CryptographicException)
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// The middle 16 characters (8..23) of the text's MD5 in lower-case hex.
	/// </summary>
	public static string GetMd5_16(string text)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
			StringBuilder sb = new StringBuilder(32);
			for (int i = 0; i < hash.Length; i++)
			{
				sb.Append(hash[i].ToString("x2"));
			}
			return sb.ToString().Substring(8, 16);
		}
	}

	static byte[] getKeyBytes(string key)
	{
		byte[] keyBytes = new byte[8];
		byte[] source = Encoding.UTF8.GetBytes(key);
		Array.Copy(source, keyBytes, Math.Min(source.Length, keyBytes.Length));
		return keyBytes;
	}
}
