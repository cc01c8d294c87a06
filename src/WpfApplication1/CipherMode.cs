/*
 * Enumerates three modes, Encryption, Decryption and Plain, with default values 0 to 2.
 */
namespace WpfApplication1
{
    public enum CipherMode
    {
        Encryption,
        Decryption,
        Plain
    }
}
