/*
 * A cipher type choice plus string encrypt and decrypt calls that take the type on each call.
 */
namespace DraveLio {
    public enum CipherType {
        RC4_40,
        AES_128_CBC,
    }

    public interface ICipher {
        string Encrypt( string cleartext, CipherType type );
        string Decrypt( string encrypted, CipherType type );
    }
}
