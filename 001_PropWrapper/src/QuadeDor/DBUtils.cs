/*
 * Encrypts and decrypts strings with AES in CBC mode and zero padding, keyed by two GUIDs. The
 * first GUID, repeated twice, gives the 32-byte key, and the second gives the 16-byte IV.
 * EncryptString turns UTF-8 text into Base64 ciphertext and TryDecryptString reverses it, so both
 * calls need the same GUID pair for a value to round-trip.
 */
using System;
using System.Security.Cryptography;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace QuadeDor
{
	internal static class DBUtils
	{
		#region Шифрование

		/// <summary>
		/// Returns false with decrypted left null for null or empty input, for text that is not
		/// Base64 and for any exception during decryption; trailing NUL characters from the zero
		/// padding are trimmed from the result.
		/// </summary>
		internal static bool TryDecryptString(Guid dsGuid, Guid amGuid, string encrypted, out string decrypted)
		{
			decrypted = null;
			if (string.IsNullOrEmpty(encrypted))
				return false;

			try
			{
				var rij = new AesManaged()
				{
					Mode = CipherMode.CBC,
					Key = Enumerable.Repeat(dsGuid, 2).SelectMany(g => g.ToByteArray()).ToArray(),
					IV = amGuid.ToByteArray(),
					Padding = PaddingMode.Zeros
				};
				var encryptedByteArray = Convert.FromBase64String(encrypted);
				if (encryptedByteArray.Length == 0)
					return false;
				var decryptor = rij.CreateDecryptor(rij.Key, rij.IV);
				var decryptedByteArray = new byte[encryptedByteArray.Length];
				var alreadyRead = 0;
				// Full 16-byte blocks are decrypted into the output buffer at their own offset,
				// and the first shorter chunk goes to TransformFinalBlock. That chunk is empty
				// when the length is a multiple of 16.
				while (true)
				{
					var size = Math.Min(encryptedByteArray.Length - alreadyRead, decryptor.InputBlockSize);
					if (size < decryptor.InputBlockSize) // last block
					{
						decryptor.TransformFinalBlock(encryptedByteArray, alreadyRead, size);
						decrypted = Encoding.UTF8.GetString(decryptedByteArray).TrimEnd('\0');
						return true;
					}
					decryptor.TransformBlock(encryptedByteArray, alreadyRead, size, decryptedByteArray, alreadyRead);
					alreadyRead += size;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		internal static string EncryptString(string decrypted, Guid dsGuid, Guid amGuid)
		{
			if (string.IsNullOrEmpty(decrypted))
				return string.Empty;

			var rij = new AesManaged()
			{
				Mode = CipherMode.CBC,
				Key = Enumerable.Repeat(dsGuid, 2).SelectMany(g => g.ToByteArray()).ToArray(),
				IV = amGuid.ToByteArray(),
				Padding = PaddingMode.Zeros
			};
			var decryptedByteArray = Encoding.UTF8.GetBytes(decrypted);
			if (decryptedByteArray.Length == 0)
				return string.Empty;
			var encryptor = rij.CreateEncryptor(rij.Key, rij.IV);
			// BlockSize is in bits, so 128 becomes a 16-byte buffer that is reused for each full
			// block.
			var blockSize = rij.BlockSize >> 3;
			var transformedByteArray = new byte[blockSize];
			var encryptedList = new List<byte>();
			var alreadyRead = 0;
			while (true)
			{
				// Example: 20 UTF-8 bytes give one full block here, then TransformFinalBlock
				// zero-pads the last 4 bytes to 16, for 32 bytes of ciphertext.
				var size = Math.Min(decryptedByteArray.Length - alreadyRead, encryptor.InputBlockSize);
				if (size < encryptor.InputBlockSize) // last block
				{
					var encryptedBlockByteArray = encryptor.TransformFinalBlock(decryptedByteArray, alreadyRead, size);
					encryptedList.AddRange(encryptedBlockByteArray);
					break;
				}
				var transformedByteCount = encryptor.TransformBlock(decryptedByteArray, alreadyRead, size, transformedByteArray, 0);
				encryptedList.AddRange(transformedByteArray);
				alreadyRead += size;
			}
			return Convert.ToBase64String(encryptedList.ToArray());
		}

		#endregion
	}
}
