/*
 * Pins ws_cryptography to fixed known strings: encrypting a phrase, decrypting into non-ASCII
 * text, and throwing CryptographicException on a wrong password.
 */
using System.Security.Cryptography;
using Xunit;

namespace Vallanex
{
    public class ws_cryptographyTests
    {
        [Fact]
        public void EncryptStringGivesTheKnownCipherText()
        {
            Assert.Equal("FJgCceHq+1jiHKSS13tW+y==", ws_cryptography.EncryptString("Attack at dawn", "secret"));
        }

        [Fact]
        public void DecryptStringGivesTheUtf8Text()
        {
            Assert.Equal("Grüße, 東京", ws_cryptography.DecryptString("VgCmh5aoc+hveJvnN4f9sQ==", "pässwort"));
        }

        [Fact]
        public void DecryptStringWithAWrongPasswordThrows()
        {
            // The password differs from "secret" only in its first letter's case, so this asserts
            // that keys are case-sensitive.
            Assert.Throws<CryptographicException>(() => ws_cryptography.DecryptString("FJgCceHq+1jiHKSS13tW+y==", "Secret"));
        }
    }
}
