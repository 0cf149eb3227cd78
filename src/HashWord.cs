/*
 * Hashes strings with MD5 or an algorithm from the SHA family and returns the digest as uppercase
 * hexadecimal. Each public method encodes its input as UTF-8, hashes it with a newly created
 * provider, and passes the bytes to byteArrayToString. Because of this, the output length is fixed
 * for each algorithm: 32, 40, 64, 96 or 128 characters for MD5, SHA1, SHA256, SHA384 and SHA512.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class HashWord 
{
    public string hashCode = "TaldaRia";

    /// <summary>
    /// MD5 형식 암호화
    /// </summary>
    public string MD5( string target )
    {
        UTF8Encoding UTF8 = new UTF8Encoding();
        MD5CryptoServiceProvider cp = new MD5CryptoServiceProvider();

        // A null target throws from GetBytes before any hashing happens.
        byte[] bytes = cp.ComputeHash( UTF8.GetBytes( target ) );
        UTF8 = null;
        cp = null;
        return byteArrayToString( bytes );
    }

    /// <summary>
    /// SHA1 형식 암호화
    /// </summary>
    public string SHA1( string target )
    {
        UTF8Encoding UTF8 = new UTF8Encoding();
        SHA1CryptoServiceProvider cp = new SHA1CryptoServiceProvider();

        byte[] bytes = cp.ComputeHash( UTF8.GetBytes( target ) );
        UTF8 = null;
        cp = null;
        return byteArrayToString( bytes );
    }

    /// <summary>
    /// SHA256 형식 암호화
    /// </summary>
    public string SHA256( string target )
    {
        UTF8Encoding UTF8 = new UTF8Encoding();
        SHA256Managed cp = new SHA256Managed();

        byte[] bytes = cp.ComputeHash( UTF8.GetBytes( target ) );
        UTF8 = null;
        cp = null;
        return byteArrayToString( bytes );
    }

    /// <summary>
    /// SHA384 형식 암호화
    /// </summary>
    public string SHA384( string target )
    {
        UTF8Encoding UTF8 = new UTF8Encoding();
        SHA384Managed cp = new SHA384Managed();

        byte[] bytes = cp.ComputeHash( UTF8.GetBytes( target ) );
        UTF8 = null;
        cp = null;
        return byteArrayToString( bytes );
    }

    /// <summary>
    /// SHA512 형식 암호화
    /// </summary>
    public string SHA512( string target )
    {
        UTF8Encoding UTF8 = new UTF8Encoding();
        SHA512Managed cp = new SHA512Managed();

        byte[] bytes = cp.ComputeHash( UTF8.GetBytes( target ) );
        UTF8 = null;
        cp = null;
        return byteArrayToString( bytes );
    }

    private string byteArrayToString( byte[] targetArray )
    {
        StringBuilder sb = new StringBuilder( string.Empty );
        for( int i = 0; i < targetArray.Length; i++ )
        {
            // Two uppercase hex digits per byte, so byte 10 becomes "0A"; NetUtil's lowercase
            // digests differ only in case. An empty array yields an empty string.
            sb.Append( targetArray[i].ToString( "X2" ) );
        }
        return sb.ToString();
    }
}
