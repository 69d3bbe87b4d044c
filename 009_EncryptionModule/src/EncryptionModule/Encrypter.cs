using System.Security.Cryptography;
namespace EncryptionModule
{
    /// <summary>
    /// Public entry type whose only member is a private static method.
    /// </summary>
    public class Encrypter
    {
        private static void CheckCaller()
        {
        }      
    }
}
