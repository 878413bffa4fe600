/*
 * Encrypts and decrypts bytes with a DES provider in ECB mode and zero padding, keyed by the
 * constructor string run through the Encoding property; the string methods wrap those with Base64.
 * The comparer classes check records for equality, handling nulls before a field-by-field Compare.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Utils {
    public class Crypto3DES {
        string key_;
        Encoding encoding;
        public Crypto3DES(string key) {
            key_ = key;
        }
        public string Key { get{return key_;} }
        /// <summary>
        /// Falls back to UTF-8 when unset or set to null; the same encoding turns both the key and
        /// the text into bytes, so both sides must agree on it.
        /// </summary>
        public Encoding Encoding {
            get {
                if (encoding == null) {
                    encoding = Encoding.UTF8;
                }
                return encoding;
            }
            set {
                encoding = value;
            }
        }
        public byte[] Encrypt3DESBytes(byte[] Buffer) {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Mode = CipherMode.ECB;
            // The encoded key must be 8 bytes, the DES key size, or setting Key throws.
            des.Key = Encoding.GetBytes(Key);
            des.Padding = PaddingMode.Zeros;

            ICryptoTransform DESEncrypt = des.CreateEncryptor();
            return DESEncrypt.TransformFinalBlock(Buffer, 0, Buffer.Length);
        }

        public string Encrypt3DES(string strString) {
            var bb = Encoding.GetBytes(strString);
            var bEn = Encrypt3DESBytes(bb);
            return Convert.ToBase64String(bEn);
        }

        public byte[] Decrypt3DESBytes(byte[] Buffer) {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = Encoding.GetBytes(Key);
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.Zeros;

            ICryptoTransform DESDecrypt = des.CreateDecryptor();
            return DESDecrypt.TransformFinalBlock(Buffer, 0, Buffer.Length);
        }

        public string Decrypt3DES(string strString) {
            var bb = Convert.FromBase64String(strString);
            var bDe = Decrypt3DESBytes(bb);
            // Strips the zero padding; this also removes any NUL characters the original text
            // ended with.
            return Encoding.GetString(bDe).TrimEnd('\0');
        }
    }

    public abstract class IRecordEqualer<T> where T: IRecord {
        public abstract bool Compare(T item1, T item2);
        /// <summary>
        /// Two nulls count as equal and one null as unequal, so Compare only sees two non-null
        /// items.
        /// </summary>
        public bool IsEqual(T item1, T item2) {
            if (item1 == null && item2 == null) return true;
            if (item1 == null || item2 == null) return false;
            return Compare(item1, item2);
        }
    }
    public class FieldsEqual<T>: IRecordEqualer<T> where T: IRecord {
        string[] fields_;

        public FieldsEqual(params string[] fields) {
            fields_ = fields.ToArray();
        }
        /// <summary>
        /// True when every listed field's values are equal by Equals; with no fields given, any two
        /// non-null items match.
        /// </summary>
        public override bool Compare(T item1, T item2) {
            return !fields_.Any(f => !(item1.get(f).Equals(item2.get(f))));
        }
    }
}
