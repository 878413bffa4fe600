/*
 * Converts data between in-memory forms: GZip, symmetric encryption with caller-supplied key and
 * IV strings, MD5 hex, Base64 text, and a self-describing binary format. In that format each value
 * is a DbType code byte, a length-size byte, an 8-byte length and the raw bytes, or one zero byte
 * for null. The list methods concatenate single values and walk them with a shared offset, and the
 * record methods lay keys and values out as flat lists on top.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Utils {
    public class Pack {
        /// <summary>
        /// Reads one byte at a time until ReadByte returns -1 at end of stream.
        /// </summary>
        public static byte[] GZipDecompress(byte[] input) {
            if (input == null) return null;
            using (var ms = new System.IO.MemoryStream(input)) {
                using (var zip = new GZipStream(ms, CompressionMode.Decompress)) {
                    var l = new List<byte>();
                    var i = zip.ReadByte();
                    while (i != -1) {
                        l.Add((byte)i);
                        i = zip.ReadByte();
                    }
                    return l.ToArray();
                }
            }
        }
        public static byte[] GZipCompress(byte[] input) {
            if (input == null) return null;
            using (var ms = new MemoryStream()) {
                using (var zip = new GZipStream(ms, CompressionMode.Compress)) {
                    zip.Write(input, 0, input.Length);
                }
                // Read only after the GZipStream is disposed, since disposing writes the last
                // compressed data and footer into ms.
                return ms.ToArray();
            }
        }
        /// <summary>
        /// key16 supplies the IV and key32 the key, as ASCII bytes, for the default algorithm from
        /// SymmetricAlgorithm.Create; their lengths must suit it, and Close flushes the final
        /// padded block before ms is read.
        /// </summary>
        public static byte[] Encrypt(byte[] clearTextBytes, string key16, string key32, PaddingMode padding = PaddingMode.PKCS7) {
            if (clearTextBytes == null) return null;
            SymmetricAlgorithm mCSP;
            mCSP = SymmetricAlgorithm.Create();
            mCSP.Padding = padding;

            var ms = new System.IO.MemoryStream();
            byte[] bytIV = System.Text.Encoding.ASCII.GetBytes(key16);
            byte[] bytKey = System.Text.Encoding.ASCII.GetBytes(key32);
            var cs = new System.Security.Cryptography.CryptoStream(ms, mCSP.CreateEncryptor(bytKey, bytIV), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(clearTextBytes, 0, clearTextBytes.Length);
            cs.Close();
            return ms.ToArray();
        }
        /// <summary>
        /// Needs the same key strings and padding mode as Encrypt; with PKCS7, a mismatch can
        /// surface as a CryptographicException at Close.
        /// </summary>
        public static byte[] Decrypt(byte[] encryptedTextBytes, string key16, string key32, PaddingMode padding = PaddingMode.PKCS7) {
            if (encryptedTextBytes == null) return null;
            var ms = new System.IO.MemoryStream();
            SymmetricAlgorithm mCSP;
            mCSP = SymmetricAlgorithm.Create();
            mCSP.Padding = padding;
            byte[] bytIV = System.Text.Encoding.ASCII.GetBytes(key16);
            byte[] bytKey = System.Text.Encoding.ASCII.GetBytes(key32);
            var cs = new System.Security.Cryptography.CryptoStream(ms, mCSP.CreateDecryptor(bytKey, bytIV), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(encryptedTextBytes, 0, encryptedTextBytes.Length);
            cs.Close();
            return ms.ToArray();
        }

        public static string MD5(byte[] bb) {
            if (bb == null) return null;
            var m = System.Security.Cryptography.MD5.Create();
            byte[] bh = m.ComputeHash(bb);
            // Yields 32 lowercase hex characters from the 16-byte hash.
            return BitConverter.ToString(bh).Replace("-", "").ToLower();
        }
        public static string MD5(string text) {
            // ASCII turns each non-ASCII character into '?', so such text hashes unlike its UTF-8
            // bytes.
            var bb = Encoding.ASCII.GetBytes(text);
            return MD5(bb);
        }
        //-------------------------------
        public static string ToBase64(string s) {
            // Null and empty both give an empty string, so null is not kept across a round trip.
            return string.IsNullOrEmpty(s) ? "" : Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        }
        public static string FromBase64(string s) {
            return string.IsNullOrEmpty(s) ? "" : Encoding.UTF8.GetString(Convert.FromBase64String(s));
        }

        //
        // Expected type of o: bool? int? biguint? float? double? string? byte[]?
        // else throw exception
        //
        public static byte[] PackTypedObject(object o) {
            // Types must match exactly; any other type throws, and null leaves bb null so only a
            // single zero byte is emitted.
            byte[] bb = null;
            byte type = 0;

            if (o != null) {
                if (o.GetType() == typeof(int)) {
                    bb = BitConverter.GetBytes(Convert.ToInt32(o));
                    // Codes are DbType values as bytes; none used here is zero, which keeps zero
                    // free for null.
                    type = (byte)DbType.Int32;
                } else if (o.GetType() == typeof(uint)) {
                    bb = BitConverter.GetBytes(Convert.ToUInt32(o));
                    type = (byte)DbType.UInt32;
                } else if (o.GetType() == typeof(long)) {
                    bb = BitConverter.GetBytes(Convert.ToInt64(o));
                    type = (byte)DbType.Int64;
                } else if (o.GetType() == typeof(ulong)) {
                    bb = BitConverter.GetBytes(Convert.ToUInt64(o));
                    type = (byte)DbType.UInt64;
                } else if (o.GetType() == typeof(byte[])) {
                    bb = o as byte[];
                    type = (byte)DbType.Object;
                } else if (o.GetType() == typeof(string)) {
                    bb = Encoding.UTF8.GetBytes(o as string);
                    type = (byte)DbType.String;
                } else if (o.GetType() == typeof(System.DateTime)) {
                    // DateTime and DTime both store just Ticks under one code, so Kind is dropped
                    // and unpacking yields a DTime.
                    bb = BitConverter.GetBytes(((DateTime)o).Ticks);
                    type = (byte)DbType.DateTime;
                } else if (o.GetType() == typeof(DTime)) {
                    bb = BitConverter.GetBytes(((DTime)o).Value.Ticks);
                    type = (byte)DbType.DateTime;
                } else if (o.GetType() == typeof(float)) {
                    bb = BitConverter.GetBytes((float)o);
                    type = (byte)DbType.Single;
                } else if (o.GetType() == typeof(double)) {
                    bb = BitConverter.GetBytes((double)o);
                    type = (byte)DbType.Double;
                } else if (o.GetType() == typeof(bool)) {
                    bb = BitConverter.GetBytes((bool)o);
                    type = (byte)DbType.Boolean;
                } else {
                    throw new Exception("Unknown type of data");
                }
            }
            byte[] packed, head;
            packed = new byte[1];// if o is null

            if (bb != null) {
                // Example: the int 5 packs to 14 bytes, code 11, then 8, then an Int64 length of 4
                // in BitConverter's byte order, then the four bytes of 5; an empty string packs to
                // 10.
                head = BitConverter.GetBytes((Int64)bb.LongLength);
                packed = new byte[2/*type + length of data*/ + head.Length + (Int64)bb.LongLength];
                packed[0] = type;
                packed[1] = (byte)head.Length;
                head.CopyTo(packed, 2);
                bb.CopyTo(packed, 2 + head.Length);
            }

            return packed;
        }
        /// <summary>
        /// Values are joined with no count or separator; each header marks where its value ends.
        /// </summary>
        public static byte[] PackTypeObjectList(object[] list) {
            List<byte> packed = new List<byte>();
            foreach (object o in list) {
                packed.AddRange(PackTypedObject(o));
            }

            return packed.ToArray();
        }
        /// <summary>
        /// Null gives null and empty gives an empty array; otherwise values are read until start
        /// reaches the end or becomes -1.
        /// </summary>
        public static object[] UnpackTypeObjectList(byte[] bb) {
            int start = 0;
            if (bb == null) return null;
            List<object> list = new List<object>();
            if (bb.Length > 0) {
                while (start >= 0 && start < bb.Length) {
                    list.Add(UnpackTypeObject(bb, ref start));
                }
            }
            return list.ToArray();
        }

        public static object UnpackTypeObject(byte[] bb) {
            int start = 0;
            return UnpackTypeObject(bb, ref start);
        }
        /// <summary>
        /// Reads one value at start and moves start past it; start becomes -1 when nothing is
        /// readable there or a non-null value ends the buffer.
        /// </summary>
        public static object UnpackTypeObject(byte[] bb, ref int start) {
            object o = null;
            if (bb != null && bb.Length > start) {
                MemoryStream ms = new MemoryStream(bb, start, bb.Length - start);
                byte type = (byte)ms.ReadByte();
                start++;
                // A null takes one byte and returns before the end check, so start may equal
                // bb.Length instead of -1.
                if (type == 0) return null;// gez o = null
                byte headLength = (byte)ms.ReadByte();
                start++;
                byte[] head = null;
                byte[] b = null;
                if (headLength > 0) {
                    head = new byte[headLength];
                    int count = ms.Read(head, 0, head.Length);
                    start += head.Length;
                    if (count != head.Length) throw new Exception("Wrong bytes are readed");
                    // Only the first four of the eight length bytes are read, but start already
                    // skipped all of them, so the next value lines up.
                    Int32 length = BitConverter.ToInt32(head, 0);
                    b = new byte[length];
                    count = ms.Read(b, 0, length);
                    start += length;
                    if (count != b.Length) throw new Exception("Wrong bytes are readed");
                    if (start >= bb.Length) start = -1;
                    ms.Close();
                }

                // A code with no case here yields null, though its bytes were consumed.
                switch ((DbType)type) {
                    case DbType.Single:
                        o = BitConverter.ToSingle(b, 0);
                        break;
                    case DbType.Double:
                        o = BitConverter.ToDouble(b, 0);
                        break;
                    case DbType.String:
                        if (b == null || b.Length == 0) {
                            o = "";
                        } else {
                            o = Encoding.UTF8.GetString(b);
                        }
                        break;
                    case DbType.DateTime:
                        o = new DTime(new DateTime(BitConverter.ToInt64(b, 0)));
                        break;
                    case DbType.Int32:
                        o = BitConverter.ToInt32(b, 0);
                        break;
                    case DbType.UInt32:
                        o = BitConverter.ToUInt32(b, 0);
                        break;
                    case DbType.Int64:
                        o = BitConverter.ToInt64(b, 0);
                        break;
                    case DbType.UInt64:
                        o = BitConverter.ToUInt64(b, 0);
                        break;
                    case DbType.Boolean:
                        o = BitConverter.ToBoolean(b, 0);
                        break;
                    case DbType.Object:
                        o = b;
                        break;
                }

            } else start = -1;// wrong package

            return o;
        }

        //------------------------------------
        public static byte[] PackRecord(Record rec, string fields = null) {
            // A field list is split on commas without trimming, so "a, b" asks for key " b"; the
            // output alternates keys and values.
            string[] fs = fields == null ? rec.Keys.ToArray() : fields.Split(new char[] { ',' });
            List<object> l = new List<object>();
            foreach (string key in fs) {
                l.Add(key);
                l.Add(rec[key]);
            }
            return Pack.PackTypeObjectList(l.ToArray());
        }
        public static bool UnpackRecord(Record rec, byte[] bb) {
            try {
                var vv = Pack.UnpackTypeObjectList(bb);
                // Any failure, such as an odd count, bad data or a null buffer, returns false,
                // possibly after some fields were set.
                for (int i = 0; i < vv.Length; i += 2) {
                    rec[vv[i].ToString()] = vv[i + 1];
                }
                return true;
            } catch (Exception) { }
            return false;
        }
        public static bool UnpackRecord<T>(out T t, byte[] bb) where T : Record, new() {
            // t is a new instance even when false is returned.
            t = new T();
            try {
                var vv = Pack.UnpackTypeObjectList(bb);
                for (int i = 0; i < vv.Length; i += 2) {
                    t[vv[i].ToString()] = vv[i + 1];
                }
                return true;
            } catch (Exception) { }
            return false;
        }
        public static byte[] PackRecordList(Record[] records) {
            // Null or empty input gives null, which UnpackRecordList turns into an empty array.
            if (records == null || records.Length == 0) return null;
            // The first record's keys form the header, so every record must give its values in
            // that order; only the count is checked.
            var fields = records[0].Keys.ToArray();
            List<object> l = new List<object>();
            l.Add(fields.Length);
            l.AddRange(fields);
            foreach (var r in records) {
                l.AddRange(r.Values.ToArray());
                // Example: with 3 fields, a record of 2 values leaves Count at 6, 5 mod 3 is 2,
                // and the pack is rejected; a first record with no keys divides by zero here.
                if ((l.Count - 1) % fields.Length != 0) {
                    Logger.Log("Error: wrong package");
                    throw new Exception("Error: wrong package");
                }
            }
            Logger.Trace("PackRecord: " + string.Join(", ", fields));
            Logger.Trace("PackRecord: " + l.Count);
            return Pack.PackTypeObjectList(l.ToArray());
        }
        public static T[] UnpackRecordList<T>(byte[] bb) where T : IRecord, new() {
            List<T> records = new List<T>();
            var vv = Pack.UnpackTypeObjectList(bb);
            if (vv != null) {
                // Example: fields a and b with two records give 7 values, 6 mod 2 is 0, names sit
                // at 1 and 2, and rows start at 3 and 5.
                int fieldsNum = (int)vv[0];
                if ((vv.Length - 1) % fieldsNum != 0) {
                    Logger.Log("Error : wrong count of packed records");
                    throw new Exception("Error : wrong count of packed records");
                }
                string[] keys = new string[fieldsNum];
                for (int i = 0; i < fieldsNum; i++) keys[i] = vv[i + 1] as string;
                for (int i = fieldsNum + 1; i < vv.Length; i += fieldsNum) {
                    T rec = new T();
                    for (int k = 0; k < fieldsNum; k++) {
                        rec.set(keys[k], vv[i + k]);
                    }
                    records.Add(rec);
                }

            }
            return records.ToArray();
        }
    }
}
