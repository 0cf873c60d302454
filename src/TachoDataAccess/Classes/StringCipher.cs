/*
 * Encrypts strings with AES-256 under a passphrase and reverses it. CreateAes derives both the AES
 * key and an HMAC-SHA256 key from the passphrase and a random per-message salt. Encrypt returns
 * base64 of salt, IV, cipher text and a MAC over those three. Decrypt splits that layout by the
 * size constants and checks the MAC before decrypting.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TachoDataAccess.Classes
{
	/// <summary>
	/// AES encryption of strings with a key derived from a passphrase. The result, in base64, holds the random salt,
	/// the random IV, the cipher text and a MAC that makes a wrong passphrase fail.
	/// </summary>
	public static class StringCipher
	{
		private const int SaltSize = 16;
		private const int IvSize = 16;
		private const int MacSize = 32;
		private const int Iterations = 10000;

		public static string Encrypt(string plainText, string passPhrase)
		{
			byte[] salt = RandomBytes(SaltSize);
			using (Aes aes = CreateAes(passPhrase, salt, out byte[] macKey))
			{
				aes.IV = RandomBytes(IvSize);
				byte[] plain = Encoding.UTF8.GetBytes(plainText);
				byte[] cipher;
				using (ICryptoTransform encryptor = aes.CreateEncryptor())
				{
					cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
				}
				byte[] data = salt.Concat(aes.IV).Concat(cipher).ToArray();
				// The MAC covers salt, IV and cipher text together. For a five-byte UTF-8 text,
				// AES's default PKCS7 padding gives 16 cipher bytes, so 16+16+16 plus 32 of MAC is
				// 80 bytes, or 108 base64 characters.
				return Convert.ToBase64String(data.Concat(Mac(macKey, data)).ToArray());
			}
		}

		public static string Decrypt(string cipherText, string passPhrase)
		{
			byte[] all = Convert.FromBase64String(cipherText);
			byte[] data = all.Take(all.Length - MacSize).ToArray();
			using (Aes aes = CreateAes(passPhrase, data.Take(SaltSize).ToArray(), out byte[] macKey))
			{
				// This check runs before any decryption, so a wrong passphrase or a changed byte
				// fails here rather than as a padding error or garbled text.
				if (!Mac(macKey, data).SequenceEqual(all.Skip(data.Length)))
					throw new CryptographicException("The passphrase does not match the cipher text.");

				aes.IV = data.Skip(SaltSize).Take(IvSize).ToArray();
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					byte[] plain = decryptor.TransformFinalBlock(data, SaltSize + IvSize, data.Length - SaltSize - IvSize);
					return Encoding.UTF8.GetString(plain);
				}
			}
		}

		private static Aes CreateAes(string passPhrase, byte[] salt, out byte[] macKey)
		{
			using (Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(passPhrase, salt, Iterations))
			{
				Aes aes = Aes.Create();
				// The first 32 derived bytes key AES and the next 32 key the MAC; Encrypt and
				// Decrypt both rely on this order.
				aes.Key = derived.GetBytes(32);
				macKey = derived.GetBytes(32);
				return aes;
			}
		}

		private static byte[] Mac(byte[] key, byte[] data)
		{
			using (HMACSHA256 hmac = new HMACSHA256(key))
			{
				return hmac.ComputeHash(data);
			}
		}

		private static byte[] RandomBytes(int count)
		{
			byte[] bytes = new byte[count];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(bytes);
			}
			return bytes;
		}
	}
}
