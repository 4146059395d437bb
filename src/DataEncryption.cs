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
		return Convert.ToBase64String(runDES(Encoding.UTF8.GetBytes(encryptString), encryptKey, true));
	}

	/// <summary>
	/// The text that EncryptDES gave decryptString; "" for "".
	/// </summary>
	public static string DecryptDES(string decryptString, string decryptKey)
	{
		if (string.IsNullOrEmpty(decryptString))
		{
			return string.Empty;
		}
		return Encoding.UTF8.GetString(runDES(Convert.FromBase64String(decryptString), decryptKey, false));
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

	static byte[] runDES(byte[] input, string key, bool encrypt)
	{
		byte[] keyBytes = getKeyBytes(key);
		using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
		using (MemoryStream ms = new MemoryStream())
		{
			ICryptoTransform transform = encrypt ? des.CreateEncryptor(keyBytes, keyBytes) : des.CreateDecryptor(keyBytes, keyBytes);
			using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
			{
				cs.Write(input, 0, input.Length);
				cs.FlushFinalBlock();
			}
			return ms.ToArray();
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
