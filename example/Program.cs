using System;

namespace Vallanex
{
    public class Program
    {
        /// <summary>
        /// Encrypt or decrypt the text with the password: encrypt|decrypt TEXT PASSWORD.
        /// </summary>
        static void Main(string[] args)
        {
            if (args[0] == "encrypt")
                Console.WriteLine(ws_cryptography.EncryptString(args[1], args[2]));
            else if (args[0] == "decrypt")
                Console.WriteLine(ws_cryptography.DecryptString(args[1], args[2]));
        }
    }
}
