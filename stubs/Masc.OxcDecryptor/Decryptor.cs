// Stand-in for Masc.OxcDecryptor, the reader of encrypted .oxc cue files. Their key and method are
// outside this project, so it refuses; plain .oxk files are read without it.
using System;
using System.IO;

namespace Masc.OxcDecryptor
{
    public static class Decryptor
    {
        public static Stream Decrypt(string file, string key)
        {
            throw new NotSupportedException("Encrypted .oxc files cannot be read here: " + file);
        }
    }
}
