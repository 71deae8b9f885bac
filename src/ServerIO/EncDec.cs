/*
 * Wraps request and reply bodies in AES-CBC for the functions listed by the caller when the
 * connection is plain http; otherwise the text passes through unchanged. Enc puts a fresh random
 * 16-byte IV in front of the ciphertext and base64-encodes the pair. Dec splits that same layout
 * apart again, so both sides must agree on the IV length and the key. Both methods use the fixed
 * key field, and each call overwrites the iv field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace ServerIO

{
    public class EncDec
    {
        private static int length16 = 16;
        private static int length32 = 32;
        private byte[] key = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_SECRET_KEY!");
        private byte[] iv = GenRandB(length16);


        public string Enc(string ljson, Boolean https, string typ, string[] sifrovane_funkcie)     //sifruj a vrat ako base64 string
        {

            // Encryption applies only when typ is listed and https is false: "UserRegister" over
            // http is encrypted, while the same call over https comes back as it went in.
            if (!sifrovane_funkcie.Contains(typ) || https) return ljson;

            Aes myAes = Aes.Create();
            myAes.Mode = CipherMode.CBC;


                byte[] encrypted;

                myAes.Key = key;
                // A new IV is made for each message and written into the output, so the receiver
                // reads it from the message instead of knowing it beforehand.
                iv = GenRandB(length16);
                myAes.IV = iv;

                MemoryStream msEncrypt = new MemoryStream();
                ICryptoTransform encryptor = myAes.CreateEncryptor();
                CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);


                byte[] tlac = Encoding.UTF8.GetBytes(ljson);
                csEncrypt.Write(tlac, 0, tlac.Length);
                csEncrypt.FlushFinalBlock();
            



                encrypted = msEncrypt.ToArray();
                msEncrypt.Close();
                csEncrypt.Close();

  


           

            // The output is IV then ciphertext, 16 + n bytes, where n is the plaintext padded up
            // to whole 16-byte blocks by the default PKCS7 padding; for example, 20 bytes of JSON
            // give 16 + 32 = 48 bytes, which is 64 base64 characters.
            byte[] full = new byte[iv.Length + encrypted.Length];
            iv.CopyTo(full, 0);
            encrypted.CopyTo(full, iv.Length);

            string b64 = Convert.ToBase64String(full, 0, full.Length);

            return b64;

        }

        public string Dec(string ljson, Boolean https, string typ, string[] sifrovane_funkcie)
        {

            if (!sifrovane_funkcie.Contains(typ) || https) return ljson;
            Aes myAes = Aes.Create();
            myAes.Mode = CipherMode.CBC;

            byte[] full = Convert.FromBase64String(ljson);

            
            // The first 16 bytes are the sender's IV and are copied into the existing iv array;
            // the remainder is the ciphertext, and input shorter than 16 bytes throws here.
            Array.Copy(full, 0, iv, 0, iv.Length);

            byte[] msg = new byte[full.Length - iv.Length];
            Array.Copy(full, length16, msg, 0, full.Length - iv.Length);

            myAes.Key = key;
            myAes.IV = iv;
            
            
            MemoryStream msEncrypt = new MemoryStream();
            ICryptoTransform encryptor = myAes.CreateDecryptor();
            CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);

            String plaintext = String.Empty; 
            
            try
            {
          
              
            csEncrypt.Write(msg, 0, msg.Length);
                csEncrypt.FlushFinalBlock();
                  
              

                byte[] pole = msEncrypt.ToArray();
                plaintext = System.Text.Encoding.UTF8.GetString(pole, 0, pole.Length);

	        }
	        finally
	        {
		        msEncrypt.Close();
                csEncrypt.Close();
	        }


            return plaintext;

        }


        /// <summary>
        /// Fills a new array of the requested length from the cryptographic random generator; Enc
        /// uses it for every IV.
        /// </summary>
        public static byte[] GenRandB(int length)
        {
            byte[] tmp = new byte[length];
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(tmp);
            return tmp;
        }
    }
}
