// Stand-in: the server catalogue's columns are hidden behind this call; no decoder is written here.
// Decrypt always returns string.Empty.
namespace Lanmefen.Servidores
{
    internal class Rijndael
    {
        public static readonly Rijndael Instatnce = new Rijndael();

        public string Decrypt(string valor)
        {
            return string.Empty;
        }
    }
}
