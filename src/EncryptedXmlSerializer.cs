/*
 * Turns a string into Base64 ciphertext and back. Each call builds a fresh Aes from the current
 * PrivateKey, so PrivateKey must be the same at decryption as it was at encryption.
 */
using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Encrypts the save file's strings: AES-CBC, key SHA256 and IV MD5 of PrivateKey, Base64 text.
/// </summary>
public class EncryptedXmlSerializer {
	public static string PrivateKey = string.Empty;

	public static string EncryptData(string data){
		byte[] plain = Encoding.UTF8.GetBytes(data);
		using (Aes aes = createAes()){
			// PKCS7 pads the bytes up to a whole 16-byte block, so the 5 bytes of "hello" become
			// one block and 24 Base64 characters.
			return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
		}
	}

	public static string DecryptData(string data){
		// Text that is not valid Base64 throws FormatException here, before any decryption.
		byte[] cipher = Convert.FromBase64String(data);
		using (Aes aes = createAes()){
			return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
		}
	}

	static Aes createAes(){
		byte[] password = Encoding.UTF8.GetBytes(PrivateKey);
		Aes aes = Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		using (SHA256 sha = SHA256.Create()){
			// SHA256 gives 32 bytes, so the cipher runs with a 256-bit key.
			aes.Key = sha.ComputeHash(password);
		}
		using (MD5 md5 = MD5.Create()){
			// MD5 gives the 16 bytes an AES IV needs. The IV is fixed for a given key, so equal
			// plaintexts give equal ciphertexts.
			aes.IV = md5.ComputeHash(password);
		}
		return aes;
	}
}
