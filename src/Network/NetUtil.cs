/*
 * Static helpers for the network layer: JSON conversion through LitJson, LZF compression wrapped
 * in Base64, MD5 and SHA1 hex digests, byte slicing, and RSA with PEM keys read by BouncyCastle.
 * Compress and Decompress mirror each other, turning UTF-8 text into LZF and then Base64 and back,
 * each through a fixed-size scratch buffer. RSA calls first load the key with LoadKey or
 * LoadPrivateKey, then copy its parameters into a short-lived provider that does the Encrypt or
 * Decrypt. A default public key lives in shared static state that SetPublicKey replaces for all
 * later callers.
 */
using System;
using System.Text;
using LitJson;
using MMO;

using System.Security.Cryptography;
using System.Linq;
using UnityEngine;

using System.IO;
using System.Security.Cryptography.X509Certificates;

// for RSA OpenSSL public key 
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;


namespace Network {
	public class NetUtil{
		
		public NetUtil(){
			
		}
		// RSA using.
		private static RSACryptoServiceProvider rsaCrypt;

		public static string ToJson( object o, bool typable = false )
		{
			string json = JsonMapper.ToJson(o);
			return json;
		}
		
		public static T ToObject<T>( string json )
		{
			return JsonMapper.ToObject<T>( json );
		}
		
		public static string Decompress( string data )
		{
			byte[] bytedata = Convert.FromBase64String( data );
			// The decompressed text must fit in MAX_PACKET_SIZE bytes; only the resultSize bytes
			// that LZF reports are decoded.
			byte[] result = new byte[MAX_PACKET_SIZE];
			Lzf.LZF lzf = new Lzf.LZF();
			int resultSize = lzf.Decompress( bytedata, bytedata.Length, result, result.Length );
			return Encoding.UTF8.GetString( result, 0, resultSize );
		}
		
		public static string Compress( string data )
		{
			byte[] bytedata = Encoding.UTF8.GetBytes( data );
			byte[] result = new byte[MAX_PACKET_SIZE];
			Lzf.LZF lzf = new Lzf.LZF();
			// Only the first resultSize compressed bytes are Base64-encoded, not the whole buffer.
			int resultSize = lzf.Compress( bytedata, bytedata.Length, result, result.Length );
			return Convert.ToBase64String( result, 0, resultSize );
		}

		public static string GetMd5Hash( MD5 md5Hash, string input )
		{
			byte[] data = md5Hash.ComputeHash( Encoding.UTF8.GetBytes( input ) );
			StringBuilder sBuilder = new StringBuilder();

			for( int i = 0; i < data.Length; i++ )
			{
				// Lowercase two-digit hex per byte, giving 32 characters for MD5's 16 bytes.
				sBuilder.Append( data[i].ToString( "x2" ) );
			}

			return sBuilder.ToString();
		}

		public static string GetMd5Hash( MD5 md5Hash, params string[] arg )
		{
			// Parts are joined with no separator, so ("ab","c") and ("a","bc") hash the same.
			string input = string.Join( string.Empty, arg );
			return GetMd5Hash( md5Hash, input );
		}

		public static string MakeHashCode( params object[] arg )
		{
			using( MD5 md5Hash = MD5.Create() )
			{
				// A null array, as from MakeHashCode(null), hashes the empty string rather than
				// throwing.
				if( arg == null )
				{
					return GetMd5Hash( md5Hash, string.Empty );
				}

				// Each argument goes through ToString, so (5, "x") hashes "5x" and a null element
				// throws NullReferenceException.
				return GetMd5Hash( md5Hash, arg.Cast<object>().Select( x => x.ToString() ).ToArray() );
			}
		}


		/// <summary>
		/// Size of the scratch buffers used by Compress and Decompress.
		/// </summary>
		private const int MAX_PACKET_SIZE = 1638400;

		public static bool VerifyMd5Hash( string input, string hash )
		{
			using( MD5 md5Hash = MD5.Create() )
			{
				string hashOfInput = GetMd5Hash( md5Hash, input );

				// An ignore-case ordinal compare lets an uppercase hex hash, such as HashWord's,
				// still match.
				StringComparer comparer = StringComparer.OrdinalIgnoreCase;
				if( 0 == comparer.Compare( hashOfInput, hash ) )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		
		public static string MakeAccessToken( string input )
		{
			using( SHA1 Hash = SHA1.Create() )
			{
				// ASCII encoding turns each non-ASCII character into '?', so inputs that differ
				// only there share a token. The output is 40 lowercase hex characters.
				byte[] data = Hash.ComputeHash(Encoding.ASCII.GetBytes(input));
				StringBuilder sBuilder = new StringBuilder();

				for(int i=0; i<data.Length; i++)
				{
					sBuilder.Append( data[ i ].ToString( "x2" ) );
				}

				return sBuilder.ToString();
			}
		}

		public static byte[] SubBytes( byte[] source, int startIndex, int length )
		{
			byte[] result = new byte[length];
			// Throws ArgumentException when startIndex plus length runs past the end of source.
			Buffer.BlockCopy( source, startIndex, result, 0, length );
			return result;
		}


        // OpenSSL Public Key
		// openssl_public_key
		private static string openssl_public_key = "-----BEGIN PUBLIC KEY-----" + "\r\n"
										 + "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQC+9mi7DBylWbKBZ/vyJ4XcOgid" + "\r\n"
										 + "zKI/8jpfPf4aADK48cnseCbqK2SzwMEeOUe0gYzaz33WYg+L/I1nMSCaQOBRp5KJ" + "\r\n"
										 + "S2jGlcuFOjxvZLH0g6Jp4K9NK5b1WSWTi2geHQpaExb7f4quzEETzTzBBW6RXDlY" + "\r\n"
										 + "pV9av6M4hqXvT5Ke7wIDAQAB" + "\r\n"
										 + "-----END PUBLIC KEY-----";


		/// <summary>
		/// Replaces the shared key for every later GetPublicKey and RsaEncryptSampleCode call.
		/// </summary>
		public static void SetPublicKey( string key )
		{
			NetUtil.openssl_public_key = key;
		}

		public static string GetPublicKey()
		{
			return NetUtil.openssl_public_key;
		}


		/// <summary>
		/// OpenSSL Public Key loading
		/// </summary>
		public static RSACryptoServiceProvider LoadKey( string publicKey )
		{
			TextReader textReader = new StringReader( publicKey );

			PemReader openSSLReader = new PemReader( textReader );

			// The PEM must hold a public key; a private-key PEM reads as a key pair, and this cast
			// throws InvalidCastException.
			AsymmetricKeyParameter MyKey = (AsymmetricKeyParameter)openSSLReader.ReadObject();

			RsaKeyParameters myKey = MyKey as RsaKeyParameters;

			RSAParameters rparam = DotNetUtilities.ToRSAParameters( myKey );

			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

			rsa.ImportParameters( rparam );

			return rsa;
		}

		private static RSACryptoServiceProvider LoadPrivateKey( string privateKey )
		{
			TextReader textReader = new StringReader( privateKey );

			PemReader openSSLReader = new PemReader( textReader );

			// Expects a PEM that reads as a key pair; anything else leaves param null, and the
			// next line throws NullReferenceException.
			AsymmetricCipherKeyPair param = openSSLReader.ReadObject() as AsymmetricCipherKeyPair;

			RsaPrivateCrtKeyParameters myKey = param.Private as RsaPrivateCrtKeyParameters;

			RSAParameters rparam = DotNetUtilities.ToRSAParameters( myKey );

			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

			rsa.ImportParameters( rparam );

			return rsa;
		}


		public static byte[] RsaEncrypt( string publicKey, byte[] dataToEncrypt, bool doOAEPPadding )
		{
			try
			{
				RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

				RSA = NetUtil.LoadKey( publicKey );

				// Only the public parameters are exported, then imported into a provider that the
				// using block disposes.
				RSAParameters param = RSA.ExportParameters( false );

				byte[] encryptedData;
				using( RSACryptoServiceProvider rsa = new RSACryptoServiceProvider() )
				{
					rsa.ImportParameters( param );

					encryptedData = rsa.Encrypt( dataToEncrypt, doOAEPPadding );
				}

				return encryptedData;
			}
			catch( CryptographicException ex )
			{
				// Only CryptographicException is caught, so parsing failures of other types still
				// propagate; encryption errors return null.
				Debug.LogWarning( ex.Message );
				return null;
			}
		}

		/// <summary>
		/// OpenSSL Private Key RSA Decrypt
		/// </summary>
		public static byte[] RsaDecrypt( string privateKey, byte[] dataToDecrypt, bool doOAEPPadding )
		{
			try
			{
				RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

				RSA = NetUtil.LoadPrivateKey( privateKey );

				// Exports with the private parts included, since decryption needs them.
				RSAParameters param = RSA.ExportParameters( true );

				byte[] decryptedData;
				using( RSACryptoServiceProvider rsa = new RSACryptoServiceProvider() )
				{
					rsa.ImportParameters( param );

					decryptedData = rsa.Decrypt( dataToDecrypt, doOAEPPadding );
				}

				return decryptedData;
			}
			catch( CryptographicException e )
			{
				// Failures go to the console, not the Unity log, and return null.
				Console.WriteLine( e.ToString() );
				return null;
			}
		}


		/// <summary>
		/// OpenSSL RSA 사용 예제 코드
		/// </summary>
		public static void RsaEncryptSampleCode()
		{
			UnicodeEncoding ByteConverter = new UnicodeEncoding();
			byte[] dataInBytes = ByteConverter.GetBytes( "Data to Encrypt" );

			// False selects PKCS#1 v1.5 padding; the sample string becomes 30 bytes of UTF-16, and
			// the result is not kept.
			byte[] encBytes = RsaEncrypt( openssl_public_key, dataInBytes, false );
		}

	}
}
