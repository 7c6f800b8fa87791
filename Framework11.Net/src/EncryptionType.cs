/// <summary>
/// Encryption choices: None is zero, then three ciphers numbered one to three.
/// </summary>
public enum EncryptionType {
  None,
  RC4_40,
  RC4_128,
  AES_128
}
