/*
 * XORs data with a 256-byte key table built from seed bytes; EncryptPNCode and DecryptPNCode only
 * rename the shared operations. Each instance keeps its own running key offset, so an encoder and
 * a decoder stay aligned only if they process the same bytes in the same order after the same
 * seed.
 */
using UnityEngine;

namespace Network
{
public class CryptPNCode
{
    // 연산을 위한 변수 
    private byte[] arrayKey = null;
    /// <summary>
    /// Being a byte, the offset wraps from 255 to 0, so the key repeats every 256 bytes.
    /// </summary>
    private byte byteOffset = 0;

    public CryptPNCode()
    {
        arrayKey = new byte[256];
        this.Init();
    }

    public bool isGenerateKey { get; set; }

    protected int CryptXOR(byte[] dest, int destIndex, byte[] src, int srcIndex, int length)
    {
        if (isGenerateKey == false)
        {
            // Before GenerateKey has run, nothing is written and 0 is returned.
            return 0;
        }

        int i = 0;
        for (i = 0; i < length; ++i)
        {
            dest[destIndex + i] = (byte)(src[srcIndex + i] ^ arrayKey[byteOffset++]);
        }
        return i;
    }
    /// <summary>
    /// Every seed byte is XORed into every table entry, so the result depends only on the XOR of
    /// all seed bytes. For example, a seed of 0x12 and 0x34 XORs each entry with 0x26.
    /// </summary>
    public bool GenerateKey(byte[] byteSeed, int length)
    {
        // key 는 256 round 까지!
        for (int i = 0; i < 256; ++i)
        {
            arrayKey[i] = (byte)(i ^ 173);       // 173 은 임의의 값, 128 ~ 255
            if (i > 0)
            {
                arrayKey[i] = (byte)(arrayKey[i] * i);
            }
        }

        // seed data 에 의해 생성
        for (int i = 0; i < length; ++i)
        {
            for (int j = 0; j < 256; ++j)
            {
                arrayKey[j] = (byte)(arrayKey[j] ^ byteSeed[i]);
            }
        }

        isGenerateKey = true;

        // Resets the offset so that output from a new key starts at entry 0.
        this.Init();

        LogMgr.Log(LogEnum.Default, "<color=yellow> GenerateKey ( {0} ) </color>", this.GetType());
        return true;
    }
    public void Init()
    {
        byteOffset = 0;
    }
}

public class EncryptPNCode : CryptPNCode
{
    public EncryptPNCode() : base()
    {
    }

    public int Encode(byte[] dest, int destIndex, byte[] src, int srcIndex, int length)
    {
        return CryptXOR(dest, destIndex, src, srcIndex, length);
    }

    public bool GenerateEncoder(byte[] seedInfo, int length)
    {
        return InitializeEncoder(seedInfo, length);
    }

    public bool InitializeEncoder(byte[] seedInfo, int length)
    {
        return GenerateKey(seedInfo, length);
    }
}

public class DecryptPNCode : CryptPNCode
{
    public DecryptPNCode() : base()
    {
    }

    public int Decode(byte[] dest, int destIndex, byte[] src, int srcIndex, int length)
    {
        return CryptXOR(dest, destIndex, src, srcIndex, length);
    }

    public bool GenerateDecoder(byte[] seedInfo, int length)
    {
        return InitializeDecoder(seedInfo, length);
    }

    public bool InitializeDecoder(byte[] seedInfo, int length)
    {
        return GenerateKey(seedInfo, length);
    }
}
}
