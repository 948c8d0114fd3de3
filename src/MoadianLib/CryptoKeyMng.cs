/*
 * Loads the RSA signing key pair and certificate from the paths given by Pref. It also plugs
 * BouncyCastle-backed RSA-OAEP-256 key wrapping and AES-256-GCM content encryption into the
 * default settings of jose-jwt. Registration happens only when getInstance first creates the
 * single instance, so jose-jwt uses these algorithms only after that call. Both plug-ins only
 * encrypt, and their unwrap and decrypt methods throw NotSupportedException.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib
{
    /// <summary>
    /// The signing key pair and certificate named in the settings. It also gives jose-jwt the
    /// RSA-OAEP-256 and A256GCM of BouncyCastle, since its own need Windows CNG.
    /// </summary>
    class CryptoKeyMng
    {
        private static CryptoKeyMng instance;

        public static CryptoKeyMng getInstance()
        {
            if (instance == null)
            {
                // Registration sits inside the null check, so it runs once, together with creating
                // the instance.
                Jose.JWT.DefaultSettings.RegisterJwa(Jose.JweAlgorithm.RSA_OAEP_256, new RsaOaep256());
                Jose.JWT.DefaultSettings.RegisterJwe(Jose.JweEncryption.A256GCM, new Aes256Gcm());
                instance = new CryptoKeyMng();
            }
            return instance;
        }

        /// <summary>
        /// Reads the PEM private key and the certificate each time, so a changed setting is used
        /// at once.
        /// </summary>
        public void getKeys(out RSA publicKey, out RSA privateKey, out X509Certificate certificate)
        {
            object pem;
            using (StreamReader reader = File.OpenText(Pref.PrivateKeyPath()))
            {
                pem = new PemReader(reader).ReadObject();
            }
            // The PEM block may read as a whole key pair or as the private key alone; either way
            // the cast needs RSA CRT parameters, so any other key type throws
            // InvalidCastException.
            RsaPrivateCrtKeyParameters key = (RsaPrivateCrtKeyParameters)(pem is AsymmetricCipherKeyPair pair ? pair.Private : pem);

            privateKey = RSA.Create();
            privateKey.ImportParameters(DotNetUtilities.ToRSAParameters(key));
            publicKey = RSA.Create();
            // The public key is rebuilt from the private key's modulus and public exponent, so the
            // two always form a pair.
            publicKey.ImportParameters(DotNetUtilities.ToRSAParameters(new RsaKeyParameters(false, key.Modulus, key.PublicExponent)));

            using (StreamReader reader = File.OpenText(Pref.CertificatePath()))
            {
                // BouncyCastle parses the certificate from the stream, and it is re-encoded to DER
                // for the .NET constructor.
                certificate = new X509Certificate(new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(reader.BaseStream).GetEncoded());
            }
        }

        private class RsaOaep256 : Jose.IKeyManagement
        {
            public byte[][] WrapNewKey(int cekSizeBits, object key, IDictionary<string, object> header)
            {
                // jose-jwt passes the content key length in bits, e.g. 256 for A256GCM, which
                // gives 32 random bytes.
                byte[] cek = new byte[cekSizeBits / 8];
                new SecureRandom().NextBytes(cek);
                // jose-jwt expects the plain key first and the wrapped key second.
                return new[] { cek, WrapKey(cek, key, header) };
            }

            public byte[] WrapKey(byte[] cek, object key, IDictionary<string, object> header)
            {
                // The single digest argument serves as both the OAEP hash and the MGF1 hash, which
                // is what RSA-OAEP-256 requires.
                OaepEncoding oaep = new OaepEncoding(new RsaEngine(), new Sha256Digest());
                // Only the public part of the passed RSA key is used.
                oaep.Init(true, DotNetUtilities.GetRsaPublicKey((RSA)key));
                return oaep.ProcessBlock(cek, 0, cek.Length);
            }

            public byte[] Unwrap(byte[] encryptedCek, object key, int cekSizeBits, IDictionary<string, object> header)
            {
                throw new System.NotSupportedException();
            }
        }

        private class Aes256Gcm : Jose.IJweAlgorithm
        {
            public int KeySize => 256;

            public byte[][] Encrypt(byte[] aad, byte[] plainText, byte[] cek)
            {
                // A fresh random 96-bit IV for each message.
                byte[] iv = new byte[12];
                new SecureRandom().NextBytes(iv);
                GcmBlockCipher gcm = new GcmBlockCipher(new AesEngine());
                // 128 is the tag length in bits, 16 bytes; aad is authenticated but not encrypted.
                gcm.Init(true, new AeadParameters(new KeyParameter(cek), 128, iv, aad));
                byte[] output = new byte[gcm.GetOutputSize(plainText.Length)];
                // ProcessBytes returns the count it wrote, so DoFinal writes the rest and then the
                // tag after it.
                gcm.DoFinal(output, gcm.ProcessBytes(plainText, 0, plainText.Length, output, 0));
                byte[] cipherText = new byte[plainText.Length];
                byte[] authTag = new byte[16];
                // BouncyCastle puts the ciphertext and then the tag into one buffer: 100 plaintext
                // bytes give 116 output bytes, split into 100 and 16.
                System.Array.Copy(output, cipherText, cipherText.Length);
                System.Array.Copy(output, cipherText.Length, authTag, 0, authTag.Length);
                return new[] { iv, cipherText, authTag };
            }

            public byte[] Decrypt(byte[] aad, byte[] cek, byte[] iv, byte[] cipherText, byte[] authTag)
            {
                throw new System.NotSupportedException();
            }
        }
    }
}
