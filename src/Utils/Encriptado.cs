using System.Text;

namespace Parser.Utils
{
    /// <summary>
    /// The feed's payload cipher: each byte is xored with the key, in place; the same call
    /// encrypts and decrypts.
    /// </summary>
    public static class Encriptado
    {
        public static void Desencripta(ref byte[] datos, int longitud)
        {
            byte[] clave = Encoding.Latin1.GetBytes(Properties.Settings.Default.FeedKey);
            for (int i = 0; i < longitud; i++)
            {
                datos[i] ^= clave[i % clave.Length];
            }
        }
    }
}
