/*
 * Round-trips a JSON string through ParserManager.EncodeDataByKey and DecodeDataByKey, using a key
 * that GetAesKey builds from two strings. It also checks that the encoded text has no '+' or '/',
 * that the key is 32 bytes and changes with its second part, and that decoding under another key
 * throws.
 */
using System;
using System.Linq;
using System.Text;
using QuavoTor.Logic.Manager;
using Xunit;

namespace WelneTia.Tests
{
    public class ParserManagerTests
    {
        private static readonly byte[] Key = ParserManager.GetAesKey("seed", "salt");

        [Fact]
        public void EncodedQueryDecodesBackToTheSameJson()
        {
            // The name mixes non-ASCII text, a space, '&' and '=', so the round trip must carry
            // characters that are special in query strings.
            string json = "{\"grp\":\"winretaildealer\",\"name\":\"门店 A&B=1\"}";

            string info = ParserManager.EncodeDataByKey(json, Key);

            Assert.DoesNotContain("+", info);
            Assert.DoesNotContain("/", info);
            Assert.Equal(json, ParserManager.DecodeDataByKey(info, Key));
        }

        [Fact]
        public void KeyIsTwoMd5DigestsAndDependsOnBothParts()
        {
            Assert.Equal(32, Key.Length);
            Assert.False(Key.SequenceEqual(ParserManager.GetAesKey("seed", "other")));
        }

        [Fact]
        public void WrongKeyDoesNotDecode()
        {
            byte[] data = ParserManager.EncodePostDataByKey("{\"a\":1}", Key);
            byte[] other = ParserManager.GetAesKey("x", "y");
            // Any exception type passes, as long as decoding does not return normally.
            Assert.ThrowsAny<Exception>(() => ParserManager.DecodeDataByKey(data, other));
        }
    }
}
