/*
 * Hashes a password with MD5 over its UTF-16 bytes. It returns the 16 hash bytes as hex pairs
 * joined by hyphens, 47 characters in all.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace prjstart.Components
{
	public class encryptpass
	{
		public static string protectpassword(string newpass)
		{
			byte[] passbytes = new UnicodeEncoding().GetBytes(newpass);
			byte[] hashbytes = ((HashAlgorithm)CryptoConfig.CreateFromName("MD5")).ComputeHash(passbytes);
			return BitConverter.ToString(hashbytes);
		}
	}
}
