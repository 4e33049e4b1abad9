/*
 * Contract for encrypting and decrypting byte arrays after initialising with a password.
 */
using System;

namespace ObdeTec
{
	public interface ICrypto
	{
		void Init(string password);
		byte[] Encrypt (Byte[] bytesToEncrypt);
		byte[] Decrypt (Byte[] encryptedBytes);

	}
}
