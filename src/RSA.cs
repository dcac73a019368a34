/*
 * Encrypts and decrypts strings with RSA, using a key pair loaded from the XML in privateKey. Text
 * is turned into UTF-16 bytes and carried as Base64, with PKCS#1 v1.5 padding because the OAEP
 * flag is false. Any failure is printed and returned as an empty string.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public class RSA {

    private static string privateKey = "YOUR_RSA_PRIVATE_KEY_XML";
    


    public RSA()
    {
    }

    //解密
    public static string Decrypt(string base64code)
    {
        try
        {
            // UnicodeEncoding is UTF-16, so each ordinary character is two bytes and 10 characters
            // come to 20 bytes. PKCS#1 v1.5 limits one block to the key size in bytes minus 11.
            UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privateKey);
            byte[] buffer = Convert.FromBase64String(base64code);
            // ExportParameters(true) includes the private parts that decryption needs. A key
            // string holding only public parts throws here and yields an empty string.
            byte[] decryptedData = RSADecrypt(buffer, rsa.ExportParameters(true), false);
            // If RSADecrypt returned null, GetString throws and the catch returns an empty string.
            return unicodeEncoding.GetString(decryptedData);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return string.Empty;
        }
    }
    //加密
    public static string Encrypt(string toEncryptString)
    {
        try
        {
            // Encrypt must use this same UTF-16 encoding so that Decrypt's GetString restores the
            // original text.
            UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
            byte[] data = unicodeEncoding.GetBytes(toEncryptString);

            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privateKey);
            // Only the public parameters are exported, which is all encryption needs.
            byte[] encryptedData = RSAEncrypt(data, rsa.ExportParameters(false), false);
            return Convert.ToBase64String(encryptedData);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return string.Empty;
        }
    }
    //RSA加密
    private static byte[] RSAEncrypt(byte[] DataToEncrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
    {
        try
        {
            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            RSA.ImportParameters(RSAKeyInfo);
            // On CryptographicException this returns null. Convert.ToBase64String then throws on
            // null inside Encrypt, so the caller gets an empty string.
            return RSA.Encrypt(DataToEncrypt, DoOAEPPadding);
        }
        catch (CryptographicException e)
        {
            Console.WriteLine(e.Message);
            return null;
        }
    }
    //RSA解密
    private static byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
    {
        try
        {
            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
            RSA.ImportParameters(RSAKeyInfo);
            return RSA.Decrypt(DataToDecrypt, DoOAEPPadding);
        }
        catch (CryptographicException e)
        {
            Console.WriteLine(e.Message);
            return null;
        }
    }
}
