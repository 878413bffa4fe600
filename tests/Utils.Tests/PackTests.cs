/*
 * Round-trip tests for the Pack and Crypto helpers: gzip compression, encryption with a
 * 16-character and a 32-character key, MD5 and Base64 text helpers, and the typed binary format
 * Pack uses for single values, value lists and Record objects. Most checks feed one helper's
 * output to its inverse and compare the result with the input. The failure tests show which
 * malformed inputs throw, which return null and which return false.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Utils.Tests
{
    public class PackTests
    {
        /// <summary>
        /// Every Encrypt and Decrypt call here passes Key16 as the second argument and Key32 as the
        /// third.
        /// </summary>
        const string Key16 = "0123456789abcdef";
        const string Key32 = "0123456789abcdef0123456789abcdef";

        [Fact]
        public void Crypto3DES_GivesBackTheText()
        {
            var des = new Crypto3DES("8bytekey");
            var secret = des.Encrypt3DES("hello");
            Assert.NotEqual("hello", secret);
            Assert.Equal("hello", des.Decrypt3DES(secret));
            // A second instance with the same key decrypts the first instance's output, so the
            // result depends only on the key.
            Assert.Equal("hello, world!", new Crypto3DES("8bytekey").Decrypt3DES(des.Encrypt3DES("hello, world!")));
            var bytes = des.Decrypt3DESBytes(des.Encrypt3DESBytes(new byte[] { 1, 2, 3 }));
            // Byte round trips come back padded with zeros to the 8-byte block size: 3 bytes go in
            // and 8 come out.
            Assert.Equal(new byte[] { 1, 2, 3, 0, 0, 0, 0, 0 }, bytes);
        }

        [Fact]
        public void FieldsEqual_ComparesTheNamedFields()
        {
            var a = new Record() { { "id", 1 }, { "name", "x" } };
            var b = new Record() { { "id", 1 }, { "name", "y" } };
            // Only the named fields are compared, so records that differ only in name are equal on
            // id alone. Two nulls count as equal, but a record and a null do not.
            Assert.True(new FieldsEqual<Record>("id").IsEqual(a, b));
            Assert.False(new FieldsEqual<Record>("id", "name").IsEqual(a, b));
            Assert.True(new FieldsEqual<Record>("id").IsEqual(null, null));
            Assert.False(new FieldsEqual<Record>("id").IsEqual(a, null));
        }

        [Fact]
        public void GZip_RoundTrips()
        {
            var data = Encoding.ASCII.GetBytes(new string('a', 1000));
            var packed = Pack.GZipCompress(data);
            // 1000 identical bytes must compress to fewer than 100. A null input gives null in
            // both directions.
            Assert.True(packed.Length < 100);
            Assert.Equal(data, Pack.GZipDecompress(packed));
            Assert.Null(Pack.GZipCompress(null));
            Assert.Null(Pack.GZipDecompress(null));
        }

        [Fact]
        public void Encrypt_Md5_Base64()
        {
            var data = Encoding.ASCII.GetBytes("some secret");
            var secret = Pack.Encrypt(data, Key16, Key32);
            Assert.NotEqual(data, secret);
            Assert.Equal(data, Pack.Decrypt(secret, Key16, Key32));
            // Decrypting with a changed second key throws CryptographicException rather than
            // returning wrong bytes.
            Assert.Throws<CryptographicException>(() => Pack.Decrypt(secret, Key16, Key32.Replace('0', '1')));
            Assert.Null(Pack.Encrypt(null, Key16, Key32));
            // MD5 returns the hash of the text as 32 lowercase hex digits.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Pack.MD5("abc"));
            // The Base64 helpers encode the UTF-8 bytes of the text, so é takes two bytes. A null
            // or empty input gives an empty string.
            Assert.Equal("aMOpbGxv", Pack.ToBase64("h\u00e9llo"));
            Assert.Equal("h\u00e9llo", Pack.FromBase64("aMOpbGxv"));
            Assert.Equal("", Pack.ToBase64(null));
            Assert.Equal("", Pack.FromBase64(""));
        }

        [Fact]
        public void TypedObjects_RoundTrip()
        {
            var when = new DateTime(2020, 3, 5, 14, 7, 9);
            // The list covers each supported type, including null, a byte array and an empty
            // string, which must stay distinct from null after unpacking.
            var values = new object[] { 1, 2u, 3L, 4ul, "text", null, 2.5f, 3.5, true, new byte[] { 9, 8 }, "" };
            Assert.Equal(values, Pack.UnpackTypeObjectList(Pack.PackTypeObjectList(values)));
            // A DateTime unpacks as a DTime holding the same value, and so does a DTime that was
            // packed directly.
            Assert.Equal(when, ((DTime)Pack.UnpackTypeObject(Pack.PackTypedObject(when))).Value);
            Assert.Equal(when, ((DTime)Pack.UnpackTypeObject(Pack.PackTypedObject(new DTime(when)))).Value);
            Assert.Null(Pack.UnpackTypeObject(Pack.PackTypedObject(null)));
        }

        [Fact]
        public void TypedObjects_UnknownOrCutDataFails()
        {
            // decimal is not supported, so packing it throws. Assert.Throws requires exactly
            // Exception, so a subclass would fail this test.
            Assert.Throws<Exception>(() => Pack.PackTypedObject(1.5m));
            // Keeping only the first 12 bytes of a packed string cuts the data short, and
            // unpacking it throws.
            var cut = Pack.PackTypedObject("some text").Take(12).ToArray();
            Assert.Throws<Exception>(() => Pack.UnpackTypeObject(cut));
            // A null list package gives null, while an empty one gives an empty list.
            Assert.Null(Pack.UnpackTypeObjectList(null));
            Assert.Empty(Pack.UnpackTypeObjectList(new byte[0]));
        }

        [Fact]
        public void Records_PackAndUnpack()
        {
            var rec = new Record() { { "id", 5 }, { "name", "L\u00e4mp" }, { "note", null } };
            var copy = new Record();
            // Unpacking into an existing record reproduces every field, including a null value and
            // a non-ASCII string.
            Assert.True(Pack.UnpackRecord(copy, Pack.PackRecord(rec)));
            Assert.Equal(rec, copy);
            Record typed;
            // Naming fields in PackRecord packs only those fields. The out overload creates the
            // record, and a field that was left out reads back as null from get.
            Assert.True(Pack.UnpackRecord(out typed, Pack.PackRecord(rec, "name")));
            Assert.Equal(new[] { "name" }, typed.keys());
            Assert.Equal("L\u00e4mp", typed.get("name"));
            Assert.Null(typed.get("id"));

            // Records come back in the order they were packed, each with its own field values.
            var list = Pack.UnpackRecordList<Record>(Pack.PackRecordList(new[] { rec, new Record() { { "id", 6 }, { "name", "Desk" }, { "note", "x" } } }));
            Assert.Equal(new object[] { 5, 6 }, list.Select(r => r.get("id")));
            Assert.Equal("x", list[1].get("note"));
            // Packing an empty array gives null, not an empty package.
            Assert.Null(Pack.PackRecordList(new Record[0]));
        }

        [Fact]
        public void Records_MiscountedPackagesFail()
        {
            // A hand-built package whose values do not fit the record-list layout makes
            // UnpackRecordList throw.
            Assert.Throws<Exception>(() => Pack.UnpackRecordList<Record>(Pack.PackTypeObjectList(new object[] { 2, "id", "name", 5 })));
            // Records with different field counts cannot be packed into one list, so packing
            // throws.
            Assert.Throws<Exception>(() => Pack.PackRecordList(new[] { new Record() { { "id", 6 }, { "name", "x" } }, new Record() { { "id", 5 } } }));
            // UnpackRecord reports a malformed package by returning false rather than throwing.
            Assert.False(Pack.UnpackRecord(new Record(), Pack.PackTypeObjectList(new object[] { "id" })));
        }

        [Fact]
        public void ServiceCrypto_HashesAndEncrypts()
        {
            var hash = Service.Crypto.Sha256Encode("password");
            // Sha256Encode gives a result of length 16 that is the same for the same input and
            // changes when the letter case changes.
            Assert.Equal(16, hash.Length);
            Assert.Equal(hash, Service.Crypto.Sha256Encode("password"));
            Assert.NotEqual(hash, Service.Crypto.Sha256Encode("Password"));
            var data = Encoding.ASCII.GetBytes("card 1234");
            var secret = Service.Crypto.Encrypt(data, Key16, Key32);
            Assert.NotEqual(data, secret);
            Assert.Equal(data, Service.Crypto.Decrypt(secret, Key16, Key32));
        }
    }
}
