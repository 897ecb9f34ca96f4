/*
 * Hashes a string with SHA-256 and checks a value against a stored hash.
 */
namespace LanreRix.Services.Security;

public interface ICryptographyService
{
    string ComputeSha256Hash(string value);

    bool VerifySha256Hash(string value, string hash);
}
