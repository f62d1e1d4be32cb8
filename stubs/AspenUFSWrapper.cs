// Stand-in for the maker's BelneLia.AspenUFS library, which cannot be had.
// VerifyFileIsAspenSigned does the check for real: the file must carry an Authenticode signature
// whose signer's subject names BelneLia.
using System;
using System.Security.Cryptography.X509Certificates;

namespace BelneLia.AspenUFS
{
    public class AspenUFSWrapper
    {
        /// <summary>
        /// False for an unsigned or unreadable file, or one signed by anybody else.
        /// </summary>
        public bool VerifyFileIsAspenSigned(string fileName)
        {
            try
            {
                X509Certificate signer = X509Certificate.CreateFromSignedFile(fileName);
                return signer.Subject.IndexOf("BelneLia", StringComparison.OrdinalIgnoreCase) >= 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
