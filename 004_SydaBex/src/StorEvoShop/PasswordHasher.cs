using System;
using System.Security.Cryptography;
using System.Text;

namespace StorEvoShop
{
	/// <summary>
	/// Static class created to hash and verify passwords.
	/// </summary>
	public static class PasswordHasher
	{
		/// <summary>
		/// RFC2898 format constants
		/// </summary>
		private const Int32 SaltSize = 16; //128 bits
		/// <summary>
		/// 32 bytes are derived and stored. The stored hash must keep this length for verification
		/// to match.
		/// </summary>
		private const Int32 SubKeyLength = 32; //256 bits
		/// <summary>
		/// Changing this makes every existing RFC2898 hash fail to verify.
		/// </summary>
		private const Int32 Iterations = 20000; //Rfc2898DeriveBytes iterationCount

		/// <summary>
		/// Legacy SHA512 format constants
		/// </summary>
		private const Int32 LegacySaltLengthBytes = 6;
		/// <summary>
		/// Separates the salt from the hash in the legacy format. Verification looks for its first
		/// occurrence.
		/// </summary>
		private const String LegacyDelim = "*";

		/// <summary>
		/// Generates password using RFC2898 format.
		/// Format: [0x00][16 bytes salt][32 bytes hash] = 49 bytes total, Base64 encoded.
		/// </summary>
		public static String GeneratePassword(String password)
		{
			// A null or empty password is returned as it is, unhashed.
			if (String.IsNullOrEmpty(password))
			{
				return password;
			}

			Byte[] salt;
			Byte[] hash;

			// Derivation: Rfc2898DeriveBytes(password, SaltSize, Iterations)
			using (Rfc2898DeriveBytes rfcDeriver = new Rfc2898DeriveBytes(password, SaltSize, Iterations))
			{
				salt = rfcDeriver.Salt;
				hash = rfcDeriver.GetBytes(SubKeyLength);
			}

			// Build 49-byte array: [0x00][16 bytes salt][32 bytes hash]
			Byte[] outputBytes = new Byte[1 + SaltSize + SubKeyLength];
			// The leading zero byte marks the RFC2898 layout. Verification checks it together with
			// the length of 49.
			outputBytes[0] = 0x00; // Format indicator for RFC2898
			
			Buffer.BlockCopy(salt, 0, outputBytes, 1, SaltSize);
			Buffer.BlockCopy(hash, 0, outputBytes, 1 + SaltSize, SubKeyLength);

			// Encode as Base64 (Convert.ToBase64String)
			return Convert.ToBase64String(outputBytes);
		}

		/// <summary>
		/// Compares stored password hash with plain text password.
		/// First tries RFC2898 format, then falls back to legacy SHA512 format for backward compatibility.
		/// </summary>
		public static Boolean ComparePassword(String storedPasswordHash, String plainTextPassword)
		{
			// An empty stored value matches only an empty input.
			if (String.IsNullOrEmpty(storedPasswordHash))
			{
				return String.IsNullOrEmpty(plainTextPassword);
			}

			if (String.IsNullOrEmpty(plainTextPassword))
			{
				return false;
			}

			// Try RFC2898 format first
			if (TryVerifyRfc2898Format(storedPasswordHash, plainTextPassword))
			{
				return true;
			}

			// A stored value in RFC2898 layout is never compared as legacy or plain text
			if (IsRfc2898Format(storedPasswordHash))
			{
				return false;
			}

			// Fallback to legacy SHA512 format for backward compatibility
			return VerifyLegacySha512(storedPasswordHash, plainTextPassword);
		}

		/// <summary>
		/// Returns true when the value is Base64 of the 49-byte RFC2898 layout.
		/// </summary>
		private static Boolean IsRfc2898Format(String value)
		{
			try
			{
				Byte[] bytes = Convert.FromBase64String(value);
				return bytes.Length == (1 + SaltSize + SubKeyLength) && bytes[0] == 0x00;
			}
			catch (FormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Tries to verify password using RFC2898 format.
		/// Expects: Base64 encoded 49-byte array [0x00][16 bytes salt][32 bytes hash]
		/// </summary>
		private static Boolean TryVerifyRfc2898Format(String hashedPassword, String password)
		{
			// Input that is not valid Base64 or has the wrong layout returns false, so the caller
			// can try the legacy format.
			Byte[] bytes;
			
			try
			{
				bytes = Convert.FromBase64String(hashedPassword);
			}
			catch (FormatException)
			{
				return false; // not base64 => try legacy
			}

			// Check if it's RFC2898 format: 49 bytes total, first byte = 0x00
			if (bytes.Length != (1 + SaltSize + SubKeyLength) || bytes[0] != 0x00)
			{
				return false;
			}

			// Extract salt (16 bytes starting at offset 1) and hash (32 bytes starting at offset 17)
			Byte[] salt = new Byte[SaltSize];
			Byte[] storedHash = new Byte[SubKeyLength];

			Buffer.BlockCopy(bytes, 1, salt, 0, SaltSize);
			Buffer.BlockCopy(bytes, 1 + SaltSize, storedHash, 0, SubKeyLength);

			// Compute hash: Rfc2898DeriveBytes(password, salt, iterations)
			Byte[] computed;
			using (Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, salt, Iterations))
			{
				computed = deriveBytes.GetBytes(SubKeyLength);
			}

			// Constant-time comparison
			return FixedTimeEquals(storedHash, computed);
		}

		/// <summary>
		/// Verifies legacy password format: base64(salt) + "*" + base64(SHA512(saltAsString + password))
		/// </summary>
		private static Boolean VerifyLegacySha512(String storedPassword, String password)
		{
			if (String.IsNullOrEmpty(storedPassword))
			{
				return String.IsNullOrEmpty(password);
			}

			if (String.IsNullOrEmpty(password))
			{
				return false;
			}

			// Expected format: base64(salt) + "*" + base64(hash)
			Int32 delimIndex = storedPassword.IndexOf(LegacyDelim, StringComparison.Ordinal);
			// With no delimiter, or a delimiter at index 0, the stored value is compared as plain
			// text.
			if (delimIndex <= 0)
			{
				// Not legacy format => try raw equality (non-hashed case)
				return String.Equals(storedPassword, password, StringComparison.Ordinal);
			}

			// Extract salt (base64 string) and hash (base64 string)
			String saltBase64 = storedPassword.Substring(0, delimIndex);
			String hashBase64 = storedPassword.Substring(delimIndex + LegacyDelim.Length);

			// Compute hash using legacy method: SHA512(saltBase64 + password)
			String computedHashBase64 = ComputeLegacySha512Base64(saltBase64 + password);

			// The legacy hash is taken over the Base64 salt text, not over the raw salt bytes.
			if (String.Equals(hashBase64, computedHashBase64, StringComparison.Ordinal))
			{
				return true;
			}

			// Alternative: hashes created when the salt was formatted with the array's ToString ("System.Byte[]")
			String computedHashBase64WithTypeName = ComputeLegacySha512Base64("System.Byte[]" + password);
			return String.Equals(hashBase64, computedHashBase64WithTypeName, StringComparison.Ordinal);
		}

		/// <summary>
		/// Computes SHA512 hash and returns Base64 encoded string.
		/// </summary>
		private static String ComputeLegacySha512Base64(String input)
		{
			using (SHA512 sha = SHA512.Create())
			{
				Byte[] inputBytes = Encoding.UTF8.GetBytes(input);
				Byte[] hashBytes = sha.ComputeHash(inputBytes);
				return Convert.ToBase64String(hashBytes);
			}
		}

		/// <summary>
		/// Generates password using legacy format.
		/// </summary>
		public static String GenerateLegacySha512Password(String password)
		{
			if (String.IsNullOrEmpty(password))
			{
				return password;
			}

			// Generate random salt bytes
			Byte[] salt = new Byte[LegacySaltLengthBytes];
#pragma warning disable SYSLIB0023
			// Six random bytes give an 8-character Base64 salt.
			using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
			{
				rng.GetBytes(salt);
			}
#pragma warning restore SYSLIB0023
			// Convert to base64 (this is what gets stored in database)
			String saltBase64 = Convert.ToBase64String(salt);
			
			// Compute hash using saltBase64 (NOT the byte array itself)
			String hashBase64 = ComputeLegacySha512Base64(saltBase64 + password);
			
			// Return legacy format: saltBase64 + "*" + hashBase64
			return saltBase64 + LegacyDelim + hashBase64;
		}

		/// <summary>
		/// Constant-time comparison of two byte arrays to prevent timing attacks.
		/// </summary>
		private static Boolean FixedTimeEquals(Byte[] a, Byte[] b)
		{
			// No early exit on the first mismatch, so the loop time does not depend on where the
			// bytes differ. A length mismatch still returns at once.
			if (ReferenceEquals(a, b))
			{
				return true;
			}

			if (a == null || b == null || a.Length != b.Length)
			{
				return false;
			}

			Int32 diff = 0;
			for (Int32 i = 0; i < a.Length; i++)
			{
				diff |= a[i] ^ b[i];
			}

			return diff == 0;
		}
	}
}
