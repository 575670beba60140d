// Stand-in for Xamarin.Android's Java.Security, Javax.Crypto and Android.Security.Keystore (Mono.Android.dll):
// the key store, key generators, key factories and ciphers the app's encryptors call, doing the real work with
// System.Security.Cryptography (AES-CBC with PKCS#7 padding, RSA with PKCS#1 v1.5 padding, PBKDF2 with HMAC-SHA1).
// "AndroidKeyStore" is kept in memory for the life of the process; keys that ask for user authentication can be
// used for decryption only after a fingerprint authentication succeeded (the stand-in device has no sensor).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Android.Runtime;

namespace Java.Security
{
    public interface IKey : IJavaObject
    {
        string Algorithm { get; }
        string Format { get; }
        byte[] GetEncoded();
    }
    public interface IPublicKey : IKey { }
    public interface IPrivateKey : IKey { }

    public class GeneralSecurityException : Java.Lang.Exception
    {
        public GeneralSecurityException() { }
        public GeneralSecurityException(string message) : base(message) { }
        public GeneralSecurityException(string message, System.Exception cause) : base(message, cause) { }
    }
    public class KeyStoreException : GeneralSecurityException { public KeyStoreException() { } public KeyStoreException(string message) : base(message) { } }
    public class NoSuchAlgorithmException : GeneralSecurityException { public NoSuchAlgorithmException(string message) : base(message) { } }
    public class InvalidKeyException : KeyException { public InvalidKeyException() { } public InvalidKeyException(string message) : base(message) { } }
    public class KeyException : GeneralSecurityException { public KeyException() { } public KeyException(string message) : base(message) { } }
    public class UnrecoverableKeyException : GeneralSecurityException { public UnrecoverableKeyException(string message) : base(message) { } }
    public class InvalidAlgorithmParameterException : GeneralSecurityException { public InvalidAlgorithmParameterException(string message) : base(message) { } }

    public sealed class SecureRandom : Java.Util.Random
    {
        public SecureRandom() { }
        public void NextBytes(byte[] bytes) => RandomNumberGenerator.Fill(bytes);
        public override int NextInt(int bound) => RandomNumberGenerator.GetInt32(bound);
        /// <summary>
        /// The algorithm name is ignored and a generator is always returned, while Java's
        /// SecureRandom.getInstance throws NoSuchAlgorithmException for a name that no provider
        /// supports.
        /// </summary>
        public static SecureRandom GetInstance(string algorithm) => new SecureRandom();
    }

    /// <summary>An RSA key held by .NET; the private half never leaves it (its encoding is null, like a keystore key).</summary>
    public sealed class RsaKey : Java.Lang.Object, IPublicKey, IPrivateKey
    {
        internal RsaKey(RSA rsa, bool isPrivate, string alias) { Rsa = rsa; IsPrivate = isPrivate; Alias = alias; }
        internal RSA Rsa { get; }
        internal bool IsPrivate { get; }
        internal string Alias { get; }
        public string Algorithm => "RSA";
        public string Format => IsPrivate ? null : "X.509";
        public byte[] GetEncoded() => IsPrivate ? null : Rsa.ExportSubjectPublicKeyInfo();
    }

    public sealed class KeyPair : Java.Lang.Object
    {
        public KeyPair(IPublicKey publicKey, IPrivateKey privateKey) { Public = publicKey; Private = privateKey; }
        public IPublicKey Public { get; }
        public IPrivateKey Private { get; }
    }

    /// <summary>A key store: "AndroidKeyStore" is the process-wide in-memory store the key generators write to.</summary>
    public sealed class KeyStore : Java.Lang.Object
    {
        internal sealed class Entry
        {
            public IKey Key;
            public Java.Security.Cert.Certificate Certificate;
            public Android.Security.Keystore.KeyGenParameterSpec Spec;
        }
        internal static readonly Dictionary<string, Entry> AndroidKeyStore = new Dictionary<string, Entry>();
        internal static void Wipe() { lock (AndroidKeyStore) AndroidKeyStore.Clear(); }
        readonly string _type;
        bool _loaded;
        KeyStore(string type) { _type = type; }
        public static KeyStore GetInstance(string type)
        {
            // Only "AndroidKeyStore" is found here; other types that Android provides, such as
            // "PKCS12", throw KeyStoreException in this stub.
            if (type != "AndroidKeyStore") throw new KeyStoreException(type + " not found");
            return new KeyStore(type);
        }
        public string Type => _type;
        public void Load(IKeyStoreLoadStoreParameter param) => _loaded = true;
        public void Load(System.IO.Stream stream, char[] password) => _loaded = true;
        void Check() { if (!_loaded) throw new KeyStoreException("Uninitialized keystore"); }
        public bool ContainsAlias(string alias) { Check(); lock (AndroidKeyStore) return AndroidKeyStore.ContainsKey(alias); }
        public bool IsKeyEntry(string alias) { Check(); lock (AndroidKeyStore) return AndroidKeyStore.TryGetValue(alias, out var e) && e.Key != null; }
        public IKey GetKey(string alias, char[] password) { Check(); lock (AndroidKeyStore) return AndroidKeyStore.TryGetValue(alias, out var e) ? e.Key : null; }
        public Java.Security.Cert.Certificate GetCertificate(string alias) { Check(); lock (AndroidKeyStore) return AndroidKeyStore.TryGetValue(alias, out var e) ? e.Certificate : null; }
        public void DeleteEntry(string alias) { Check(); lock (AndroidKeyStore) AndroidKeyStore.Remove(alias); }
        public int Size() { Check(); lock (AndroidKeyStore) return AndroidKeyStore.Count; }
        internal static void Put(string alias, Entry entry) { lock (AndroidKeyStore) AndroidKeyStore[alias] = entry; }
        internal static Entry Find(IKey key)
        {
            lock (AndroidKeyStore)
                foreach (var e in AndroidKeyStore.Values)
                    if (ReferenceEquals(e.Key, key)) return e;
            return null;
        }
    }
    public interface IKeyStoreLoadStoreParameter : IJavaObject { }

    public sealed class KeyPairGenerator : Java.Lang.Object
    {
        readonly string _algorithm;
        Android.Security.Keystore.KeyGenParameterSpec _spec;
        int _keySize = 2048;
        KeyPairGenerator(string algorithm) { _algorithm = algorithm; }
        public static KeyPairGenerator GetInstance(string algorithm) => GetInstance(algorithm, null);
        /// <summary>
        /// The provider argument is ignored and only RSA is offered, while Android also has EC key
        /// pairs and Java throws NoSuchProviderException for an unknown provider name.
        /// </summary>
        public static KeyPairGenerator GetInstance(string algorithm, string provider)
        {
            if (!string.Equals(algorithm, "RSA", StringComparison.OrdinalIgnoreCase)) throw new NoSuchAlgorithmException(algorithm);
            return new KeyPairGenerator(algorithm);
        }
        public string Algorithm => _algorithm;
        public void Initialize(Java.Security.Spec.IAlgorithmParameterSpec spec)
        {
            // A spec of another type is dropped without error here, where Java throws
            // InvalidAlgorithmParameterException for parameters the generator cannot use; a
            // KeyGenParameterSpec is kept whichever provider was named.
            _spec = spec as Android.Security.Keystore.KeyGenParameterSpec;
            if (_spec != null && _spec.KeySize > 0) _keySize = _spec.KeySize;
        }
        public void Initialize(int keysize) => _keySize = keysize;
        public KeyPair GenerateKeyPair()
        {
            var rsa = RSA.Create(_keySize);
            var pub = new RsaKey(rsa, false, _spec?.KeystoreAlias);
            var priv = new RsaKey(rsa, true, _spec?.KeystoreAlias);
            if (_spec != null)
                KeyStore.Put(_spec.KeystoreAlias, new KeyStore.Entry { Key = priv, Certificate = new Java.Security.Cert.X509Certificate(pub), Spec = _spec });
            return new KeyPair(pub, priv);
        }
    }

    public sealed class KeyFactory : Java.Lang.Object
    {
        readonly string _algorithm;
        KeyFactory(string algorithm) { _algorithm = algorithm; }
        public static KeyFactory GetInstance(string algorithm)
        {
            if (!string.Equals(algorithm, "RSA", StringComparison.OrdinalIgnoreCase)) throw new NoSuchAlgorithmException(algorithm);
            return new KeyFactory(algorithm);
        }
        public string Algorithm => _algorithm;
        public IPublicKey GeneratePublic(Java.Security.Spec.IKeySpec keySpec)
        {
            // Only X509EncodedKeySpec is read here; the real RSA KeyFactory also accepts
            // RSAPublicKeySpec.
            if (!(keySpec is Java.Security.Spec.X509EncodedKeySpec x509)) throw new Java.Security.Spec.InvalidKeySpecException("Only X509EncodedKeySpec is supported");
            var rsa = RSA.Create();
            rsa.ImportSubjectPublicKeyInfo(x509.GetEncoded(), out _);
            return new RsaKey(rsa, false, null);
        }
    }
}

namespace Java.Security.Cert
{
    public abstract class Certificate : Java.Lang.Object
    {
        protected Certificate(string type) { Type = type; }
        public string Type { get; }
        public abstract IPublicKey PublicKey { get; }
        public abstract byte[] GetEncoded();
    }
    public class X509Certificate : Certificate
    {
        readonly IPublicKey _key;
        /// <summary>
        /// Built from the public key alone: GetEncoded gives the key's SubjectPublicKeyInfo, not
        /// the DER encoding of a whole certificate as a real X.509 certificate does.
        /// </summary>
        public X509Certificate(IPublicKey key) : base("X.509") { _key = key; }
        public override IPublicKey PublicKey => _key;
        public override byte[] GetEncoded() => _key.GetEncoded();
    }
    public class CertificateException : GeneralSecurityException { public CertificateException(string message) : base(message) { } }
}

namespace Java.Security.Spec
{
    public interface IKeySpec : IJavaObject { }
    public interface IAlgorithmParameterSpec : IJavaObject { }
    public class EncodedKeySpec : Java.Lang.Object, IKeySpec
    {
        readonly byte[] _encoded;
        public EncodedKeySpec(byte[] encodedKey) { _encoded = (byte[])encodedKey.Clone(); }
        public byte[] GetEncoded() => (byte[])_encoded.Clone();
    }
    public class X509EncodedKeySpec : EncodedKeySpec
    {
        public X509EncodedKeySpec(byte[] encodedKey) : base(encodedKey) { }
        public string Format => "X.509";
    }
    public class InvalidKeySpecException : GeneralSecurityException { public InvalidKeySpecException(string message) : base(message) { } }
}

namespace Javax.Crypto
{
    using Java.Security;

    public interface ISecretKey : IKey { }

    public enum CipherMode { EncryptMode = 1, DecryptMode = 2, WrapMode = 3, UnwrapMode = 4 }

    public class IllegalBlockSizeException : GeneralSecurityException { public IllegalBlockSizeException() { } public IllegalBlockSizeException(string message) : base(message) { } }
    public class BadPaddingException : GeneralSecurityException { public BadPaddingException() { } public BadPaddingException(string message) : base(message) { } }
    public class NoSuchPaddingException : GeneralSecurityException { public NoSuchPaddingException(string message) : base(message) { } }

    /// <summary>A secret key whose bytes live in .NET memory (also the keystore's AES keys, whose encoding is hidden).</summary>
    public sealed class SecretKeyHolder : Java.Lang.Object, ISecretKey
    {
        internal SecretKeyHolder(byte[] key, string algorithm, bool hidden) { Key = key; Algorithm = algorithm; Hidden = hidden; }
        internal byte[] Key { get; }
        internal bool Hidden { get; }
        public string Algorithm { get; }
        public string Format => Hidden ? null : "RAW";
        public byte[] GetEncoded() => Hidden ? null : (byte[])Key.Clone();
    }

    public sealed class KeyGenerator : Java.Lang.Object
    {
        readonly string _algorithm;
        Android.Security.Keystore.KeyGenParameterSpec _spec;
        int _keySize = 256;
        KeyGenerator(string algorithm) { _algorithm = algorithm; }
        public static KeyGenerator GetInstance(string algorithm) => GetInstance(algorithm, null);
        public static KeyGenerator GetInstance(string algorithm, string provider)
        {
            if (!string.Equals(algorithm, "AES", StringComparison.OrdinalIgnoreCase)) throw new NoSuchAlgorithmException(algorithm);
            return new KeyGenerator(algorithm);
        }
        public string Algorithm => _algorithm;
        public void Init(Java.Security.Spec.IAlgorithmParameterSpec spec)
        {
            _spec = spec as Android.Security.Keystore.KeyGenParameterSpec;
            if (_spec != null && _spec.KeySize > 0) _keySize = _spec.KeySize;
        }
        /// <summary>
        /// Any size is kept without a check, where Java's AES key generator throws
        /// InvalidParameterException for sizes other than 128, 192 or 256 bits.
        /// </summary>
        public void Init(int keysize) => _keySize = keysize;
        public ISecretKey GenerateKey()
        {
            var bytes = new byte[_keySize / 8];
            RandomNumberGenerator.Fill(bytes);
            var key = new SecretKeyHolder(bytes, "AES", _spec != null);
            if (_spec != null) KeyStore.Put(_spec.KeystoreAlias, new KeyStore.Entry { Key = key, Spec = _spec });
            return key;
        }
    }

    public sealed class SecretKeyFactory : Java.Lang.Object
    {
        readonly string _algorithm;
        SecretKeyFactory(string algorithm) { _algorithm = algorithm; }
        public static SecretKeyFactory GetInstance(string algorithm)
        {
            if (!algorithm.StartsWith("PBKDF2WithHmac", StringComparison.OrdinalIgnoreCase)) throw new NoSuchAlgorithmException(algorithm);
            return new SecretKeyFactory(algorithm);
        }
        public string Algorithm => _algorithm;
        public ISecretKey GenerateSecret(Java.Security.Spec.IKeySpec keySpec)
        {
            if (!(keySpec is Spec.PBEKeySpec pbe)) throw new Java.Security.Spec.InvalidKeySpecException("PBEKeySpec expected");
            HashAlgorithmName hash;
            switch (_algorithm.Substring("PBKDF2WithHmac".Length).ToUpperInvariant())
            {
                case "SHA1": hash = HashAlgorithmName.SHA1; break;
                case "SHA256": hash = HashAlgorithmName.SHA256; break;
                case "SHA512": hash = HashAlgorithmName.SHA512; break;
                default: throw new NoSuchAlgorithmException(_algorithm);
            }
            var password = System.Text.Encoding.UTF8.GetBytes(pbe.GetPassword());
            var derived = Rfc2898DeriveBytes.Pbkdf2(password, pbe.GetSalt(), pbe.IterationCount, hash, pbe.KeyLength / 8);
            return new SecretKeyHolder(derived, _algorithm, false);
        }
    }

    /// <summary>
    /// A cipher for "AES/CBC/PKCS5Padding", "AES/CBC/PKCS7Padding" (the same padding for AES) and
    /// "RSA/ECB/PKCS1Padding", handing on to System.Security.Cryptography.
    /// </summary>
    public class Cipher : Java.Lang.Object
    {
        readonly string _algorithm, _mode, _padding;
        CipherMode _opmode;
        IKey _key;
        byte[] _iv;
        Cipher(string algorithm, string mode, string padding) { _algorithm = algorithm; _mode = mode; _padding = padding; }

        public static Cipher GetInstance(string transformation)
        {
            var parts = transformation.Split('/');
            var algorithm = parts[0].ToUpperInvariant();
            var mode = parts.Length > 1 ? parts[1].ToUpperInvariant() : (algorithm == "AES" ? "ECB" : "ECB");
            var padding = parts.Length > 2 ? parts[2].ToUpperInvariant() : "PKCS1PADDING";
            // Only AES/CBC with PKCS5 or PKCS7 padding and RSA/ECB/PKCS1Padding are found;
            // transformations that Android does provide, such as "AES/GCM/NoPadding", throw
            // NoSuchAlgorithmException here.
            if (algorithm == "AES" && mode == "CBC" && (padding == "PKCS5PADDING" || padding == "PKCS7PADDING")) return new Cipher(algorithm, mode, padding);
            if (algorithm == "RSA" && mode == "ECB" && padding == "PKCS1PADDING") return new Cipher(algorithm, mode, padding);
            throw new NoSuchAlgorithmException("Cannot find any provider supporting " + transformation);
        }

        public string Algorithm => _algorithm + "/" + _mode + "/" + _padding;
        public int BlockSize => _algorithm == "AES" ? 16 : 0;

        public void Init(CipherMode opmode, IKey key) => Init(opmode, key, (Java.Security.Spec.IAlgorithmParameterSpec)null);
        public void Init(CipherMode opmode, IKey key, Java.Security.Spec.IAlgorithmParameterSpec @params)
        {
            if (key == null) throw new InvalidKeyException("No key");
            if (_algorithm == "AES")
            {
                if (!(key is ISecretKey)) throw new InvalidKeyException("AES needs a secret key");
                // A caller's IV is taken even for a keystore key, where Android refuses a
                // caller-provided IV on encryption for keys that require randomized encryption,
                // which is the default.
                if (@params is Spec.IvParameterSpec iv) _iv = iv.GetIV();
                else if (opmode == CipherMode.EncryptMode) { _iv = new byte[16]; RandomNumberGenerator.Fill(_iv); }
                else throw new InvalidAlgorithmParameterException("IV required when decrypting");
            }
            else if (!(key is RsaKey)) throw new InvalidKeyException("RSA needs an RSA key");
            _opmode = opmode;
            _key = key;
        }

        public byte[] GetIV() => _iv == null ? null : (byte[])_iv.Clone();

        public byte[] DoFinal(byte[] input)
        {
            if (_key == null) throw new Java.Lang.IllegalStateException("Cipher not initialized");
            try
            {
                // Keystore AES keys are used with no check of the user-authentication flag or the
                // key's purposes, unlike Android, which enforces both; only RSA decryption below
                // checks authentication.
                if (_key is ISecretKey secret)
                {
                    using (var aes = Aes.Create())
                    {
                        aes.Key = secret is SecretKeyHolder h ? h.Key : secret.GetEncoded();
                        return _opmode == CipherMode.EncryptMode
                            ? aes.EncryptCbc(input, _iv, PaddingMode.PKCS7)
                            : aes.DecryptCbc(input, _iv, PaddingMode.PKCS7);
                    }
                }
                var rsa = (RsaKey)_key;
                if (_opmode == CipherMode.EncryptMode) return rsa.Rsa.Encrypt(input, RSAEncryptionPadding.Pkcs1);
                if (!rsa.IsPrivate) throw new InvalidKeyException("Decryption needs the private key");
                var entry = KeyStore.Find(rsa);
                if (entry?.Spec != null && entry.Spec.UserAuthenticationRequired && !Android.Security.Keystore.KeyAuthorization.IsAuthorized(this))
                    throw new IllegalBlockSizeException("Key user not authenticated");
                return rsa.Rsa.Decrypt(input, RSAEncryptionPadding.Pkcs1);
            }
            catch (CryptographicException e)
            {
                // Every .NET cryptographic failure becomes BadPaddingException, including AES
                // input whose length is not a multiple of 16, for which Java throws
                // IllegalBlockSizeException.
                throw new BadPaddingException(e.Message);
            }
        }
        public byte[] DoFinal() => DoFinal(new byte[0]);
    }
}

namespace Javax.Crypto.Spec
{
    using Java.Security.Spec;

    public class IvParameterSpec : Java.Lang.Object, IAlgorithmParameterSpec
    {
        readonly byte[] _iv;
        public IvParameterSpec(byte[] iv) { _iv = (byte[])iv.Clone(); }
        public byte[] GetIV() => (byte[])_iv.Clone();
    }

    public class SecretKeySpec : Java.Lang.Object, ISecretKey, IKeySpec
    {
        readonly byte[] _key;
        public SecretKeySpec(byte[] key, string algorithm) { _key = (byte[])key.Clone(); Algorithm = algorithm; }
        public string Algorithm { get; }
        public string Format => "RAW";
        public byte[] GetEncoded() => (byte[])_key.Clone();
    }

    public class PBEKeySpec : Java.Lang.Object, IKeySpec
    {
        readonly char[] _password;
        readonly byte[] _salt;
        public PBEKeySpec(char[] password, byte[] salt, int iterationCount, int keyLength)
        {
            _password = (char[])password.Clone(); _salt = (byte[])salt.Clone(); IterationCount = iterationCount; KeyLength = keyLength;
        }
        public char[] GetPassword() => (char[])_password.Clone();
        public byte[] GetSalt() => (byte[])_salt.Clone();
        public int IterationCount { get; }
        public int KeyLength { get; }
    }
}

namespace Android.Security.Keystore
{
    [Flags] public enum KeyStorePurpose { Encrypt = 1, Decrypt = 2, Sign = 4, Verify = 8 }

    public static class KeyProperties
    {
        public const string KeyAlgorithmAes = "AES";
        public const string KeyAlgorithmRsa = "RSA";
        public const string BlockModeCbc = "CBC";
        public const string BlockModeEcb = "ECB";
        public const string EncryptionPaddingPkcs7 = "PKCS7Padding";
        public const string EncryptionPaddingRsaPkcs1 = "PKCS1Padding";
    }

    public class KeyPermanentlyInvalidatedException : Java.Security.InvalidKeyException
    {
        public KeyPermanentlyInvalidatedException() { }
        public KeyPermanentlyInvalidatedException(string message) : base(message) { }
    }

    public sealed class KeyGenParameterSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec
    {
        KeyGenParameterSpec() { }
        public string KeystoreAlias { get; private set; }
        public KeyStorePurpose Purposes { get; private set; }
        /// <summary>
        /// The block modes and paddings are stored but never checked by Cipher, while Android's
        /// keystore rejects use of a key with a mode or padding it was not generated for.
        /// </summary>
        string[] _blockModes = new string[0], _paddings = new string[0];
        public bool UserAuthenticationRequired { get; private set; }
        public int UserAuthenticationValidityDurationSeconds { get; private set; } = -1;
        /// <summary>
        /// The builder has no setter for the key size or the validity duration, so both stay -1 and
        /// the generators keep their defaults (2048-bit RSA, 256-bit AES), while Android's builder
        /// has setKeySize and setUserAuthenticationValidityDurationSeconds.
        /// </summary>
        public int KeySize { get; private set; } = -1;
        public bool IsRandomizedEncryptionRequired { get; private set; } = true;

        public sealed class Builder : Java.Lang.Object
        {
            readonly KeyGenParameterSpec _spec = new KeyGenParameterSpec();
            public Builder(string keystoreAlias, KeyStorePurpose purposes) { _spec.KeystoreAlias = keystoreAlias; _spec.Purposes = purposes; }
            public Builder SetBlockModes(params string[] blockModes) { _spec._blockModes = blockModes; return this; }
            public Builder SetEncryptionPaddings(params string[] paddings) { _spec._paddings = paddings; return this; }
            public Builder SetUserAuthenticationRequired(bool required) { _spec.UserAuthenticationRequired = required; return this; }
            public KeyGenParameterSpec Build() => _spec;
        }
    }

    /// <summary>Which ciphers a successful fingerprint authentication has unlocked (only a sensor can add one).</summary>
    public static class KeyAuthorization
    {
        static readonly HashSet<Javax.Crypto.Cipher> _authorized = new HashSet<Javax.Crypto.Cipher>();
        public static bool IsAuthorized(Javax.Crypto.Cipher cipher) { lock (_authorized) return _authorized.Contains(cipher); }
        public static void Authorize(Javax.Crypto.Cipher cipher) { lock (_authorized) _authorized.Add(cipher); }
    }
}
