// Stand-in for Square.OkHttp3 (the OkHttp 3 binding): the certificate pinner and client builder the app's pinning
// setup calls. The pinner keeps its host/pin pairs and can check a certificate chain (sha1/ and sha256/ pins over
// the SubjectPublicKeyInfo, as OkHttp does); the client itself is not used for traffic here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Square.OkHttp3
{
    public sealed class CertificatePinner : Java.Lang.Object
    {
        public static readonly CertificatePinner Default = new CertificatePinner(new List<(string, string)>());
        readonly List<(string host, string pin)> _pins;
        CertificatePinner(List<(string, string)> pins) { _pins = pins; }
        public IReadOnlyList<(string host, string pin)> Pins => _pins;

        /// <summary>Throws SSLPeerUnverifiedException when the host is pinned and no certificate of the chain matches one of its pins.</summary>
        public void Check(string hostname, IList<X509Certificate2> peerCertificates)
        {
            var pins = _pins.Where(p => Matches(p.host, hostname)).Select(p => p.pin).ToList();
            if (pins.Count == 0) return;
            foreach (var cert in peerCertificates)
            {
                var spki = cert.PublicKey.ExportSubjectPublicKeyInfo();
                var sha1 = "sha1/" + Convert.ToBase64String(SHA1.HashData(spki));
                var sha256 = "sha256/" + Convert.ToBase64String(SHA256.HashData(spki));
                if (pins.Contains(sha1) || pins.Contains(sha256)) return;
            }
            throw new Javax.Net.Ssl.SSLPeerUnverifiedException("Certificate pinning failure! Peer certificate chain did not match the pins for " + hostname);
        }

        static bool Matches(string pattern, string host)
            => pattern.StartsWith("*.") ? host.EndsWith(pattern.Substring(1), StringComparison.OrdinalIgnoreCase) && host.IndexOf('.') == host.Length - pattern.Length + 1 : string.Equals(pattern, host, StringComparison.OrdinalIgnoreCase);

        public sealed class Builder : Java.Lang.Object
        {
            readonly List<(string, string)> _pins = new List<(string, string)>();
            public Builder Add(string pattern, params string[] pins)
            {
                foreach (var pin in pins)
                {
                    if (!pin.StartsWith("sha1/") && !pin.StartsWith("sha256/")) throw new Java.Lang.IllegalArgumentException("pins must start with 'sha256/' or 'sha1/': " + pin);
                    _pins.Add((pattern, pin));
                }
                return this;
            }
            public CertificatePinner Build() => new CertificatePinner(new List<(string, string)>(_pins));
        }
    }

    public class OkHttpClient : Java.Lang.Object
    {
        public OkHttpClient() { CertificatePinner = CertificatePinner.Default; }
        internal OkHttpClient(Builder b) { CertificatePinner = b.Pinner ?? CertificatePinner.Default; }
        public CertificatePinner CertificatePinner { get; }

        public class Builder : Java.Lang.Object
        {
            internal CertificatePinner Pinner;
            public Builder CertificatePinner(CertificatePinner certificatePinner) { Pinner = certificatePinner; return this; }
            public OkHttpClient Build() => new OkHttpClient(this);
        }
    }
}

namespace Javax.Net.Ssl
{
    public class SSLPeerUnverifiedException : Java.IO.IOException { public SSLPeerUnverifiedException(string message) : base(message) { } }
}
