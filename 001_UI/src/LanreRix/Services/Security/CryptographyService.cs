using System.Security.Cryptography;
using System.Text;

namespace LanreRix.Services.Security;

/// <summary>
///     SHA-256 hashes of secrets kept on the phone (the PIN code is stored only as its hash).
/// </summary>
public sealed class CryptographyService : ICryptographyService
{
    public string ComputeSha256Hash(string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(value)));
    }

    public bool VerifySha256Hash(string value, string hash)
    {
        if (value is null || string.IsNullOrEmpty(hash))
        {
            return false;
        }

        return string.Equals(ComputeSha256Hash(value), hash, StringComparison.OrdinalIgnoreCase);
    }
}
