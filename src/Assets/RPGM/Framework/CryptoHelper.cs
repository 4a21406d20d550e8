/*
 * Encrypts and decrypts text with DES, using ASCII key and IV strings as the cipher parameters.
 * DecryptToString and EncryptFromString wrap bytes in a MemoryStream, pass the key as the IV too,
 * and call Decrypt or Encrypt. Those wrap the stream in a CryptoStream, hand a reader or writer to
 * the callback, then dispose the reader or writer, the crypto stream and the provider in that
 * order, which also closes the caller's stream.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class CryptoHelper
{
	public delegate void DecryptedStreamReader(StreamReader reader);

	public delegate void EcryptedStreamWriter(StreamWriter writer);

	public static string DecryptToString(string Key, byte[] Data)
	{
		string result = string.Empty;
		MemoryStream input = new MemoryStream(Data);
		try
		{
			// The closure captures the whole plaintext. A wrong key or corrupt data can throw
			// here, and input is still disposed.
			CryptoHelper.Decrypt(Key, Key, input, delegate(StreamReader reader)
			{
				result = reader.ReadToEnd();
			});
		}
		finally
		{
			if (input != null)
			{
				((IDisposable)input).Dispose();
			}
		}
		return result;
	}

	public static void Decrypt(string Key, string IV, Stream Input, CryptoHelper.DecryptedStreamReader callbak)
	{
		// A null callback returns before any key is set, so nothing is read or checked.
		if (callbak == null)
		{
			return;
		}
		DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
		// DES needs an 8-byte key and IV, so each string must encode to exactly 8 ASCII bytes or
		// the setter throws.
		dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(Key);
		dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(IV);
		DESCryptoServiceProvider sCrypt = dESCryptoServiceProvider;
		try
		{
			ICryptoTransform transform = sCrypt.CreateDecryptor();
			CryptoStream CStream = new CryptoStream(Input, transform, CryptoStreamMode.Read);
			try
			{
				StreamReader streamReader = new StreamReader(CStream);
				try
				{
					// Disposing the reader afterwards also closes CStream and Input, so the
					// caller's stream can't be used after return.
					callbak(streamReader);
				}
				finally
				{
					if (streamReader != null)
					{
						((IDisposable)streamReader).Dispose();
					}
				}
			}
			finally
			{
				if (CStream != null)
				{
					((IDisposable)CStream).Dispose();
				}
			}
		}
		finally
		{
			if (sCrypt != null)
			{
				((IDisposable)sCrypt).Dispose();
			}
		}
	}

	public static byte[] EncryptFromString(string Key, string Data)
	{
		byte[] result = null;
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			CryptoHelper.Encrypt(Key, Key, memoryStream, delegate(StreamWriter writer)
			{
				writer.Write(Data);
			});
			// This must come after Encrypt returns, because the final padded block is written only
			// when CStream is disposed. With the default PKCS7 padding, a 5-character ASCII string
			// gives 8 bytes and an 8-character one gives 16.
			result = memoryStream.ToArray();
		}
		finally
		{
			if (memoryStream != null)
			{
				((IDisposable)memoryStream).Dispose();
			}
		}
		return result;
	}

	public static void Encrypt(string Key, string IV, Stream Output, CryptoHelper.EcryptedStreamWriter callbak)
	{
		DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
		dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(Key);
		dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(IV);
		DESCryptoServiceProvider sCrypt = dESCryptoServiceProvider;
		try
		{
			ICryptoTransform transform = sCrypt.CreateEncryptor();
			CryptoStream CStream = new CryptoStream(Output, transform, CryptoStreamMode.Write);
			try
			{
				StreamWriter streamWriter = new StreamWriter(CStream);
				try
				{
					callbak(streamWriter);
				}
				finally
				{
					if (streamWriter != null)
					{
						((IDisposable)streamWriter).Dispose();
					}
				}
			}
			finally
			{
				if (CStream != null)
				{
					((IDisposable)CStream).Dispose();
				}
			}
		}
		finally
		{
			if (sCrypt != null)
			{
				((IDisposable)sCrypt).Dispose();
			}
		}
	}
}
