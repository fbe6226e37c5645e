using System;
using Org.BouncyCastle.Crypto.Digests;

namespace TorroFen.Controllers;

/// <summary>
/// MD5 in managed code, which a FIPS policy on the machine does not block.
/// </summary>
public class HashMD5
{
    public string GetMd5String(byte[] bytes)
    {
        var digest = new MD5Digest();
        digest.BlockUpdate(bytes, 0, bytes.Length);
        var result = new byte[digest.GetDigestSize()];
        digest.DoFinal(result, 0);
        return Convert.ToHexStringLower(result);
    }
}
