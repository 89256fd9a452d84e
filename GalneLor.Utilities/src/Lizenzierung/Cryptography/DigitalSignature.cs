/*
 * Keeps an RSA key pair in memory and uses it to create and check PKCS#1 v1.5 signatures over
 * SHA-256 hashes. AssignNewKey must run first on an instance, because SignData and VerifySignature
 * each load the stored parameters into a new 2048-bit provider.
 */
using System.Security.Cryptography;

namespace GalneLor.Utilities.Lizenzierung.Cryptography;
/// <summary>
/// Nach diesem Beispiel implementiert
/// https://learn.microsoft.com/de-de/windows/win32/seccertenroll/about-digital-signatures
/// </summary>
public sealed class DigitalSignature
{
    /// <summary>
    /// Holds only the modulus and exponent, while the field below also holds the private parts.
    /// </summary>
    private RSAParameters publicKey;
    private RSAParameters privateKey;
    public void AssignNewKey()
    {
        using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(2048)){
            RSA.PersistKeyInCsp = false;
            this.publicKey = RSA.ExportParameters(false);
            this.privateKey = RSA.ExportParameters(true);
        }
    }
    /// <summary>
    /// Signs a hash the caller has already computed, not the raw data. The hash must be SHA-256 to
    /// match the algorithm named below.
    /// </summary>
    public byte[] SignData(byte[] hashOfDataToSign)
    {
        using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(2048))
        {
            RSA.PersistKeyInCsp = false;
            RSA.ImportParameters(privateKey);
            RSAPKCS1SignatureFormatter RSAFormatter = new RSAPKCS1SignatureFormatter(RSA);
            RSAFormatter.SetHashAlgorithm("SHA256");
            return RSAFormatter.CreateSignature(hashOfDataToSign);
        }
    }
    public bool VerifySignature(byte[] hashOfDataToSign, byte[] signature)
    {
        using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(2048))
        {
            RSA.ImportParameters(publicKey);
            RSAPKCS1SignatureDeformatter RSADeformatter = new RSAPKCS1SignatureDeformatter(RSA);
            RSADeformatter.SetHashAlgorithm("SHA256");
            return RSADeformatter.VerifySignature(hashOfDataToSign, signature);
        }
    }

}
