/*
 * Encrypts strings with Rijndael, using a key and IV derived from a password by PBKDF2. The two
 * check methods use this to keep an encrypted shadow of a value in PlayerPrefs under "ILOP-" plus
 * the key. Each check decrypts the shadow and compares it with the value the caller says is
 * current. On a match the new value is stored; on a mismatch ErrorText is logged and the shadow
 * stays as it was. The checks exist only in editor and development builds, and calls to them are
 * removed elsewhere.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class EncryptionManager : MonoBehaviour
{
	// 暗号化有効
	private const bool EncryptFlg = true;

	// 不要なデータを作らないようにするためのあてとなるチェック処理。臨戦部分の処理抜けを防ぐことを想定
	[Conditional("UNITY_EDITOR")]
	[Conditional("DEVELOPMENT_BUILD")]
	public static void CheckIllegaloperation_Int(string mKey, int mNowData, int mUpdateData, string ErrorText = DefaultErrorText)
	{
		// The prefix keeps shadow entries apart from the real saved values, and the prefixed key
		// also serves as the encryption password.
		mKey = "ILOP-" + mKey;
		if (!PlayerPrefs.HasKey(mKey))
		{
			// The first call only stores now + update: now 5 and update 3 store "8", so the next
			// call must pass 8 as mNowData.
			string cryptoStr = EncryptString((mNowData + mUpdateData).ToString(), mKey);
			PlayerPrefs.SetString(mKey, cryptoStr);
		}
		else
		{
			string cryptoStr = PlayerPrefs.GetString(mKey);
			string decryptStr = DecryptString(cryptoStr, mKey);
			if (mNowData == int.Parse(decryptStr))
			{
				// A match means the value changed only through this path since the last check; for
				// example, shadow 8, now 8 and update -2 store "6".
				string cryptoStr2 = EncryptString((mNowData + mUpdateData).ToString(), mKey);
				PlayerPrefs.SetString(mKey, cryptoStr2);
			}
			else
			{
				Debug.LogError(ErrorText);
			}
		}
	}

	// 不要なデータを作らないようにするためのあてとなるチェック処理。臨戦部分の処理抜けを防ぐことを想定
	[Conditional("UNITY_EDITOR")]
	[Conditional("DEVELOPMENT_BUILD")]
	public static void CheckIllegaloperation_String(string mKey, string mNowData, string mUpdateData, string ErrorText = DefaultErrorText)
	{
		mKey = "ILOP-" + mKey;
		if (!PlayerPrefs.HasKey(mKey))
		{
			// Unlike the int version, the string check stores mUpdateData alone, so the next call
			// must pass it back as mNowData.
			string cryptoStr = EncryptString(mUpdateData, mKey);
			PlayerPrefs.SetString(mKey, cryptoStr);
		}
		else
		{
			string cryptoStr = PlayerPrefs.GetString(mKey);
			string decryptStr = DecryptString(cryptoStr, mKey);
			if (mNowData == decryptStr)
			{
				string cryptoStr2 = EncryptString(mUpdateData, mKey);
				PlayerPrefs.SetString(mKey, cryptoStr2);
			}
			else
			{
				Debug.LogError(ErrorText);
			}
		}
	}
	private const string DefaultErrorText = "設計箇所以外からデータが更新されている可能性があります。";

	// 文字列を暗号化
	public static string EncryptString(string sourceString, string password)
	{
		// RijndaelManaged defaults to a 256-bit key, a 128-bit block, CBC mode and PKCS7 padding.
		RijndaelManaged rijndael = new RijndaelManaged();

		byte[] key, iv;
		// Key and IV both come from the password, so the same text and password always give the
		// same ciphertext.
		GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
		rijndael.Key = key;
		rijndael.IV = iv;

		byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(sourceString);

		ICryptoTransform encryptor = rijndael.CreateEncryptor();
		byte[] encBytes = encryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
		encryptor.Dispose();

		// Base64 turns the bytes into text that PlayerPrefs can store.
		return System.Convert.ToBase64String(encBytes);
	}

	// 文字列を復号化
	public static string DecryptString(string sourceString, string password)
	{
		RijndaelManaged rijndael = new RijndaelManaged();

		byte[] key, iv;
		GenerateKeyFromPassword(password, rijndael.KeySize, out key, rijndael.BlockSize, out iv);
		rijndael.Key = key;
		rijndael.IV = iv;

		// The input must be Base64 produced by EncryptString with the same password; otherwise
		// decoding or padding removal throws.
		byte[] strBytes = System.Convert.FromBase64String(sourceString);

		ICryptoTransform decryptor = rijndael.CreateDecryptor();
		byte[] decBytes = decryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
		decryptor.Dispose();

		return System.Text.Encoding.UTF8.GetString(decBytes);
	}

	// パスワードから共有鍵と初期化ベクタを生成する
	private static void GenerateKeyFromPassword(string password, int keySize, out byte[] key, int blockSize, out byte[] iv)
	{
		byte[] saltBytes = System.Text.Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");
		// Rfc2898DeriveBytes is PBKDF2 with HMAC-SHA1; here it uses a fixed salt and 1000
		// iterations.
		Rfc2898DeriveBytes rfc2898 = new Rfc2898DeriveBytes(password, saltBytes);
		rfc2898.IterationCount = 1000;
		// Consecutive GetBytes calls continue one output stream: with the default sizes, the first
		// 32 bytes form the key and the next 16 the IV.
		key = rfc2898.GetBytes(keySize / 8);
		iv = rfc2898.GetBytes(blockSize / 8);
	}
}
