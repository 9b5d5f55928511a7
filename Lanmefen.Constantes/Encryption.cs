// Stand-in: the code hides its connection strings behind this call; no decoder is written here.
// It always returns string.Empty, so each caller takes its own existing error path.
namespace Lanmefen.Constantes
{
    public static class Encryption
    {
        public static string DecryptStringAES(string cipherText, string passphrase)
        {
            return string.Empty;
        }
    }
}
