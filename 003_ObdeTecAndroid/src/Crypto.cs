/*
 * Encrypts and decrypts byte arrays with Rijndael, using a key and IV that PBKDF2 derives from a
 * password and a fixed salt. Init, or the constructor that takes a password, must run before
 * Encrypt or Decrypt. Calling Init again clears the previous algorithm and derives a new key and
 * IV.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;

[assembly: Xamarin.Forms.Dependency(typeof(ObdeTec.Android.Crypto))]

namespace ObdeTec.Android
{
	public class Crypto : ICrypto
	{
		private RijndaelManaged algorithm;

		public Crypto ()
		{
		}

		public Crypto (string password)
		{
			Init (password);
		}

		private static readonly byte[] salt = Encoding.ASCII.GetBytes ("SALT_PLACEHOLDER");

		public void Init (string password)
		{
			if (algorithm != null)
				algorithm.Clear ();
			algorithm = GetAlgorithm (password);
		}

		public byte[] Encrypt (byte[] bytesToEncrypt)
		{
			using (ICryptoTransform encryptor = algorithm.CreateEncryptor (algorithm.Key, algorithm.IV)) {
				return InMemoryCrypt (bytesToEncrypt, encryptor);
			}
		}

		public byte[] Decrypt (byte[] encryptedBytes)
		{
			using (ICryptoTransform decryptor = algorithm.CreateDecryptor (algorithm.Key, algorithm.IV)) {
				return InMemoryCrypt (encryptedBytes, decryptor);
			}
		}

		byte[] InMemoryCrypt (byte[] data, ICryptoTransform transform)
		{
			MemoryStream memory = new MemoryStream ();
			// Disposing the CryptoStream writes the final padded block, so ToArray is called only
			// after the using block has closed it.
			using (Stream stream = new CryptoStream (memory, transform, CryptoStreamMode.Write)) {
				stream.Write (data, 0, data.Length);
			}
			return memory.ToArray ();
		}

		private static RijndaelManaged GetAlgorithm (string encryptionPassword)
		{
			Rfc2898DeriveBytes key = new Rfc2898DeriveBytes (encryptionPassword, salt);
			RijndaelManaged algorithm = new RijndaelManaged ();

			int bytesForKey = algorithm.KeySize / 8;
			int bytesForIV = algorithm.BlockSize / 8;
			// The key and IV come from one derivation stream, in this order: with the default
			// 256-bit key and 128-bit block, the first 32 bytes are the key and the next 16 are
			// the IV.
			algorithm.Key = key.GetBytes (bytesForKey);
			algorithm.IV = key.GetBytes (bytesForIV);
			return algorithm;
		}
	}
}
