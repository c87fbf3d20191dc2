/*
 * Sends one HTML mail through a real local SMTP server and reads it back from the Maildir, and
 * checks that an unresolvable server name reaches the caller as an exception. Each test instance
 * gets its own temporary folder, deleted in Dispose, which holds the generated certificate, the
 * key and the Maildir. The delivery test must start the server, install the certificate callback
 * and wait for the port before sending. Its finally block removes the callback and stops the
 * server even when an assertion fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using NorbeRo;
using Xunit;

namespace Audle.Tests
{
    /// <summary>
    /// Sends through a real SMTP server, Debian's aiosmtpd, on 127.0.0.1:587 with STARTTLS and a
    /// self-signed certificate for localhost, which it delivers into a Maildir.
    /// </summary>
    public class EmailerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder, and
        /// Dispose deletes it with everything inside.
        /// </summary>
        private readonly string m_tempFolder = Directory.CreateTempSubdirectory("audleMail").FullName;

        public void Dispose()
        {
            Directory.Delete(m_tempFolder, true);
        }

        [Fact]
        public void SendEmail_deliversTheHtmlMail_throughStartTls()
        {
            // The certificate object is kept so the callback below can accept exactly this
            // certificate and no other.
            X509Certificate2 serverCertificate = WriteSelfSignedCertificateForLocalhost(out string certPath, out string keyPath);
            string mailDir = Path.Combine(m_tempFolder, "maildir");
            // The Mailbox handler stores each delivered mail as a file under mailDir/new, which
            // the assertions then read.
            Process smtpServer = Process.Start("/usr/bin/python3",
                $"-m aiosmtpd -n -l 127.0.0.1:587 --tlscert {certPath} --tlskey {keyPath} -c aiosmtpd.handlers.Mailbox {mailDir}");
#pragma warning disable SYSLIB0014 // Emailer's SmtpClient checks the server through ServicePointManager
            // The callback is global to the process, so it accepts only the certificate generated
            // above and is reset to null in finally.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => serverCertificate.Equals(certificate);
            try
            {
                // The server process needs time to bind, and sending before it listens would fail
                // with a refused connection.
                WaitUntilListening(587);

                Emailer.SendEmail("game@audle.test", "secret", "localhost", "Your daily sound",
                    "<p>Today's sound is ready</p>", "player@audle.test");

                // Only one mail is sent, so the first file under new is that mail.
                string delivered = File.ReadAllText(Directory.GetFiles(Path.Combine(mailDir, "new"))[0]);
                Assert.Contains("From: game@audle.test", delivered);
                Assert.Contains("To: player@audle.test", delivered);
                Assert.Contains("Subject: Your daily sound", delivered);
                Assert.Contains("Content-Type: text/html", delivered);
                Assert.Contains("<p>Today's sound is ready</p>", delivered);
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = null;
#pragma warning restore SYSLIB0014
                smtpServer.Kill();
                smtpServer.WaitForExit();
            }
        }

        [Fact]
        public void SendEmail_toAServerNameThatDoesNotResolve_throwsToTheCaller()
        {
            // The .invalid top-level domain is reserved and never resolves, so the failure comes
            // from name lookup, and SendEmail must let it reach the caller.
            Assert.ThrowsAny<Exception>(() => Emailer.SendEmail("game@audle.test", "secret", "no-such-host.invalid",
                "Your daily sound", "<p>Today's sound is ready</p>", "player@audle.test"));
        }

        /// <summary>
        /// Builds a self-signed certificate for localhost that is valid from one day ago to one day
        /// ahead, and writes it and its private key as PEM files for the server's command line.
        /// </summary>
        X509Certificate2 WriteSelfSignedCertificateForLocalhost(out string certPath, out string keyPath)
        {
            using RSA key = RSA.Create(2048);
            CertificateRequest request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            SubjectAlternativeNameBuilder alternativeNames = new SubjectAlternativeNameBuilder();
            alternativeNames.AddDnsName("localhost");
            // Hostname checks in TLS use the subject alternative name, so localhost is added there
            // as well as in the subject.
            request.CertificateExtensions.Add(alternativeNames.Build());
            X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));

            certPath = Path.Combine(m_tempFolder, "cert.pem");
            keyPath = Path.Combine(m_tempFolder, "key.pem");
            File.WriteAllText(certPath, certificate.ExportCertificatePem());
            File.WriteAllText(keyPath, key.ExportPkcs8PrivateKeyPem());
            return certificate;
        }

        /// <summary>
        /// Opens a TCP connection every 100 ms. A refused connection is retried until 20 seconds
        /// have passed, after which the exception filter stops matching and the SocketException
        /// fails the test.
        /// </summary>
        static void WaitUntilListening(int port)
        {
            DateTime giveUpTime = DateTime.Now.AddSeconds(20);
            while (true)
            {
                try
                {
                    using TcpClient probe = new TcpClient("127.0.0.1", port);
                    return;
                }
                catch (SocketException) when (DateTime.Now < giveUpTime)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
