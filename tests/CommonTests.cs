/*
 * Checks Common's helpers directly, with no window started. It covers which strings IsUrl takes as
 * web addresses, the round trip of an image file through GetIconASC and LoadConfigIcon, and
 * reading the language list by entry number.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace OBTAFEN.Tests
{
    public class CommonTests
    {
        private readonly Common common = new Common();

        [Theory]
        [InlineData("www.example.com", true)]
        [InlineData("http://example.com/page?a=1", true)]
        [InlineData("not an address", false)]
        [InlineData("/home/user/notes.txt", false)]
        [InlineData("C:\\Program Files\\app.exe", false)]
        public void IsUrlTellsWebAddressesFromPaths(string text, bool isUrl)
        {
            // Addresses count with or without a scheme. Text with spaces, Unix paths and Windows
            // paths do not.
            Assert.Equal(isUrl, common.IsUrl(text));
        }

        [Fact]
        public void AnIconReadsBackFromItsTextAndABadTextGivesTheBlankIcon()
        {
            string file = Path.Combine(Path.GetTempPath(), "obtafen-icon.bmp");
            new Bitmap(20, 10).Save(file);
            Assert.Equal(new Size(20, 10), common.LoadConfigIcon(common.GetIconASC(file)).Size);
            // The fallback image is read from the resources by reflection because the property is
            // not public. Only its size is compared with what LoadConfigIcon returns for empty or
            // malformed text.
            Size blank = ((Image)typeof(Common).Assembly.GetType("OBTAFEN.Properties.Resources")
                .GetProperty("CofigIconBack", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)).Size;
            Assert.Equal(blank, common.LoadConfigIcon("").Size);
            Assert.Equal(blank, common.LoadConfigIcon("not base64!").Size);
            // A file that cannot be read yields an empty string rather than an exception.
            Assert.Equal("", common.GetIconASC(file + ".missing"));
        }

        [Fact]
        public void TheLanguageFileIsReadByEntryNumber()
        {
            var lan = common.GetLanguageList(common.LanFolderDir);
            Assert.Equal("GME602R", lan[0]);
            Assert.Equal("Macro: ", lan[82]);
            // Entry 2 is empty, so an entry's number stays its index even where a slot has no
            // text.
            Assert.Equal("", lan[2]);
            Assert.True(lan.Count >= 192);
        }
    }
}
