/*
 * Tests the text helpers: KeyItem id-and-name lists and their lookups in combo boxes and lists,
 * the marker searches of Str, the padding helpers of text, and XMLNodeReader, which reads the
 * attributes and body of one element. Each feature has a test for matches and a test for misses.
 * On a miss the helpers give -1, null, an empty string or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Utils.Tests
{
    public class TextTests
    {
        [Fact]
        public void KeyItem_BuildsAndFindsItems()
        {
            // FromArray takes alternating ids and names. The trailing id 3 has no name, so it is
            // dropped and two items remain.
            var items = KeyItem.FromArray(1, "one", 2, "two", 3);
            Assert.Equal(new[] { "one", "two" }, items.Select(k => k.Name));
            // With a member list, only those members are included and their ids are the enum
            // numbers. The later id-name pair renames 5, Friday, to Fri!. Without a list, all
            // seven days come back.
            var days = KeyItem.FromEnum(typeof(DayOfWeek), new[] { DayOfWeek.Monday, DayOfWeek.Friday }, 5, "Fri!");
            Assert.Equal(new[] { "1 Monday", "5 Fri!" }, days.Select(k => k.Id + " " + k.Name));
            Assert.Equal(7, KeyItem.FromEnum(typeof(DayOfWeek)).Count);

            var payload = new object();
            var combo = new ComboBox();
            combo.Items.AddRange(new object[] { items[0], new KeyItem(7, "seven", payload) });
            // IndexOf matches the Id, while IndexOfValue matches the object passed as the third
            // constructor argument.
            Assert.Equal(1, KeyItem.IndexOf(7, combo));
            Assert.Equal(1, KeyItem.IndexOfValue(payload, combo));
            var list = items.Cast<object>().ToList();
            Assert.Equal(1, KeyItem.IndexOf(2, list));
            // The unsigned 2u still finds the item with id 2.
            Assert.Equal(1, KeyItem.IndexOf(2u, items.ToList()));
            Assert.Same(items[1], KeyItem.FindById(2, list));
            Assert.Same(items[0], KeyItem.FindById(1, items.ToList()));
        }

        [Fact]
        public void KeyItem_MissesGiveMinusOneOrNull()
        {
            var combo = new ComboBox();
            combo.Items.Add(new KeyItem(1, "one", 5));
            // For this item, IndexOfValue returns -1 even when given 5, while the previous test
            // found its payload when given that same object instance.
            Assert.Equal(-1, KeyItem.IndexOf(9, combo));
            Assert.Equal(-1, KeyItem.IndexOfValue(5, combo));
            Assert.Equal(-1, KeyItem.IndexOf(9, new List<object>()));
            Assert.Null(KeyItem.FindById(9u, new List<object>() { new KeyItem(1, "one") }));
        }

        [Fact]
        public void Str_FindsTextBetweenMarkers()
        {
            int pos = 0;
            // The markers match regardless of case, and the result runs from the opening marker
            // through the closing one, in the text's original case. pos is set to 1, where <B>
            // starts.
            Assert.Equal("<B>x</b>", Str.getSubstring("a<B>x</b>c", "<b>", "</b>", 0, ref pos));
            Assert.Equal(1, pos);
            Assert.Equal("x", Str.getInnerString("a<b>x</b>c", "<b>", "</b>", 0));
            // getOuterString returns the first marked section whose text contains the needle,
            // ignoring case, so TWO selects the second paragraph.
            Assert.Equal("<p>two</p>", Str.getOuterString("<p>one</p><p>two</p>", "<p>", "</p>", "TWO", 0));
            string found = null;
            // Searching from index 2 finds X at 2 regardless of case and reports the listed string
            // that matched, x. With Ordinal comparison, the uppercase X is skipped and the x at 4
            // is found.
            Assert.Equal(2, Str.IndexOfAny("abXbx", new[] { "x", "b" }, 2, ref found));
            Assert.Equal("x", found);
            Assert.Equal(4, Str.IndexOfAny("abXbx", new[] { "x" }, 0, StringComparison.Ordinal));
            // The search runs backwards from index 4 and returns 4, the last match.
            Assert.Equal(4, Str.LastIndexOfAny("abXbx", new[] { "b", "x" }, 4));
        }

        [Fact]
        public void Str_MissingMarkersGiveEmptyText()
        {
            int pos = 0;
            // A missing closing marker gives empty text and sets pos to -1. An empty section also
            // gives empty text, so the result alone cannot tell the two cases apart.
            Assert.Equal("", Str.getSubstring("a<b>x", "<b>", "</b>", 0, ref pos));
            Assert.Equal(-1, pos);
            Assert.Equal("", Str.getInnerString("a<b>x", "<b>", "</b>", 0));
            Assert.Equal("", Str.getInnerString("a<b></b>", "<b>", "</b>", 0));
            Assert.Equal("", Str.getOuterString("<p>one</p>", "<p>", "</p>", "two", 0));
            Assert.Equal(-1, Str.LastIndexOfAny("abc", new[] { "x" }, 2));
        }

        [Fact]
        public void Text_PadsToLength()
        {
            // CharSpaceLeft pads on the left and CharSpaceRight on the right. Null counts as
            // empty, and text longer than the length is returned unchanged.
            Assert.Equal("**7", text.CharSpaceLeft("7", 3, '*'));
            Assert.Equal("--", text.CharSpaceRight(null, 2, '-'));
            Assert.Equal("long", text.CharSpaceLeft("long", 2, '*'));
            Assert.Equal("00042", text.NumberZeroLeft(42, 5));
        }

        /// <summary>
        /// Parse is called with the reader already on the first t element, whatever tag is passed.
        /// </summary>
        static XMLNodeReader Read(string xml, string tag, out bool parsed)
        {
            var reader = new XmlTextReader(new StringReader(xml));
            reader.ReadToFollowing("t");
            var node = new XMLNodeReader();
            parsed = node.Parse(reader, tag);
            return node;
        }

        [Fact]
        public void XmlReader_TakesAttributesAndBodyOfTheNamedElement()
        {
            bool parsed;
            var node = Read("<r><t id='5' kind='sale'>body text</t></r>", "t", out parsed);
            Assert.True(parsed);
            Assert.Equal("5", node["id"]);
            Assert.Equal("sale", node["kind"]);
            Assert.Equal("body text", node.Body);

            // Asking for a tag other than the one under the reader still returns true, but reads
            // no attributes and an empty body.
            node = Read("<r><t id='5'>body</t></r>", "other", out parsed);
            Assert.True(parsed);
            Assert.Empty(node);
            Assert.Equal("", node.Body);

            // A mismatched closing tag makes Parse return false rather than throw.
            Read("<r><t id='5'>body</u></r>", "t", out parsed);
            Assert.False(parsed);
        }
    }
}
