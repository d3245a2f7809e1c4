namespace GooglePlayGames.BasicApi {

  /* 
   * Provides a delegate that can be used to encrypt or decrypt cloud
   * save data. 
   * 
   * If the 'encrypt' flag is true, then the buffer should be encrypted.
   * If the 'encrypt' flag is false, then the buffer should be decrypted.
   * 
   * If encryption or decryption fails, the method should return null.
   * 
   * This is configured for the cloud save manager. 
   */
public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
