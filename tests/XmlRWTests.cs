/*
 * Round-trip tests for XmlRW: each test writes records to a temporary profile or database file,
 * reads them back through XmlRW's read methods and compares the public lists and flags those reads
 * fill. The constructor removes both files first, so each test begins without them. Each test
 * creates its file before any write, because the write, read and traversal calls all work on an
 * existing file.
 */
using System.Collections;
using System.IO;
using Xunit;

namespace OBTAFEN.Tests
{
    /// <summary>
    /// Round trips of each record of a profile file and of the database, and the rules the
    /// profile jobs rest on.
    /// </summary>
    public class XmlRWTests
    {
        private readonly XmlRW xml = new XmlRW();
        private readonly string profile = Path.Combine(Path.GetTempPath(), "obtafen-test-profile.xml");
        private readonly string dataBase = Path.Combine(Path.GetTempPath(), "obtafen-test-db.xml");
        /// <summary>
        /// Leading and trailing spaces, XML markup characters, quotes, CRLF and a tab; values
        /// containing it must come back character for character.
        /// </summary>
        private const string Awkward = " a <b> & \"c\"\r\n\td ";

        public XmlRWTests()
        {
            // File.Delete does not throw when the file is absent, so a first run needs no setup.
            File.Delete(profile);
            File.Delete(dataBase);
        }

        /// <summary>
        /// Builds the nineteen-value array taken by WriteConfigDetail; the caller supplies only the
        /// first value.
        /// </summary>
        private static string[] Profile(string name)
        {
            return new[] { name, "aWNvbg==", "1", "/usr/bin/app", "app", "0", "0", "0 3", "5", "7", "0 1 2 6 7 4 5",
                "L", "R", "M", "U", "D", "G1", "G2", "GME602R" };
        }

        [Fact]
        public void ProfileDetailsSetupAndKeysReadBackAsWritten()
        {
            // The file was just deleted, so the test expects false here and true once the file
            // exists.
            Assert.False(xml.CreateConfigXML(profile));
            Assert.True(xml.CreateConfigXML(profile));
            xml.WriteConfigDetail(profile, Profile(Awkward));
            // Replaces only the first six values; the setup read below still returns the values at
            // indices 6 to 9 of Profile, {"0","0 3","5","7"}.
            xml.EditConfigDetail(profile, new[] { "P2", "", "1", "/x y/z", "z", "1" });
            xml.ReadConfigDetail(profile);
            Assert.Equal(new[] { "P2", "", "1", "/x y/z", "z", "1" }, xml.liConfigDetail);
            xml.ReadSetUp(profile);
            Assert.Equal(new[] { "0", "0 3", "5", "7" }, xml.liSetupDetail);
            // The new code string replaces Profile's "0 1 2 6 7 4 5" entirely, and the seven names
            // line up by position with the seven codes.
            xml.EditKeys(profile, "0 1 3 6 7 100 200", new[] { "a", "b", Awkward, "d", "e", "f", "g" });
            xml.ReadKeys(profile);
            Assert.Equal("0 1 3 6 7 100 200", xml.liKeyCode);
            Assert.Equal(Awkward, xml.liKeyName[2]);
        }

        [Fact]
        public void CommandsMacrosTextsAndShortcutsReadBackAsWritten()
        {
            xml.CreateConfigXML(profile);
            xml.WriteCommand(profile, new[] { "imageButton60", Awkward, "60" });
            xml.ReadCommands(profile);
            Assert.Equal(new[] { "imageButton60", Awkward, "60" }, new[] { xml.liCommandName[0], xml.liCommandText[0], xml.liCommandData[0] });

            // ReadHooks returns the hook count, here 1, and SelectHook looks up the second
            // argument by the hook's name.
            xml.WriteHook(profile, Awkward, "◎250ms ↓A ", new ArrayList { "True False 250 65 A" });
            Assert.Equal(1, xml.ReadHooks(profile));
            Assert.Equal(Awkward, xml.liHookName[0]);
            Assert.Equal("True False 250 65 A", ((ArrayList)xml.liHookKeyRecord[0])[0]);
            Assert.Equal("◎250ms ↓A ", xml.SelectHook(profile, Awkward));

            xml.WriteText(profile, "t", Awkward);
            xml.ReadTexts(profile);
            Assert.Equal(Awkward, xml.liTextCommand[0]);
            // The replacement text keeps its CRLF.
            xml.EditText(profile, "t", "new\r\ntext");
            Assert.Equal("new\r\ntext", xml.SelectText(profile, "t"));

            xml.WriteOpen(profile, "web", new[] { "1", "http://www.example.com", "False" });
            xml.ReadOpens(profile);
            Assert.Equal("http://www.example.com", xml.liOpenCommand[0]);
            Assert.Equal(new[] { "1", "http://www.example.com", "False" }, xml.SelectOpen(profile, "web"));
        }

        [Fact]
        public void DuplicatesAreFoundByCodeOrName()
        {
            xml.CreateConfigXML(profile);
            xml.WriteCommand(profile, new[] { "imageButton61", "Copy", "61" });
            // Duplicate commands are matched by their code, the third value, not by their button
            // name or text.
            xml.TraversalCommands(profile, "61");
            Assert.True(xml.isSameCommand);
            xml.TraversalCommands(profile, "62");
            Assert.False(xml.isSameCommand);
            xml.WriteHook(profile, "m", "", new ArrayList());
            xml.TraversalHooks(profile, "m");
            Assert.True(xml.isSameHook);
            // A hook named "m" exists, yet no text matches, so each record kind is checked on its
            // own.
            xml.TraversalTexts(profile, "m");
            Assert.False(xml.isSameText);

            xml.CreateDataBaseXML(dataBase, "Default", "");
            xml.WriteMenu(dataBase, "Game", "aWNvbg==");
            xml.TraversalConfigFiles(dataBase, "Game");
            Assert.True(xml.isSameConfigFile);
            // Two entries are counted: "Default" from the create call and "Game" from WriteMenu.
            Assert.Equal(2, xml.ConfigFilesNum);
        }

        [Fact]
        public void RenumberingGivesTheCommandsOfAnEntryItsNewCode()
        {
            xml.CreateConfigXML(profile);
            xml.WriteCommand(profile, new[] { "imageButton201", "Text: b", "201" });
            xml.WriteCommand(profile, new[] { "imageButton60", "Cut", "60" });
            // Only the command whose text matches is changed: 201 becomes 200 in both its code and
            // its name, while 60 is left alone.
            xml.modifyCmdData(0, "Text: b", profile, 200);
            xml.ReadCommands(profile);
            Assert.Equal(new[] { "200", "60" }, xml.liCommandData);
            Assert.Equal("imageButton200", xml.liCommandName[0]);
        }

        [Fact]
        public void TheDatabaseRenamesEntriesAndKeepsTheCurrentProfile()
        {
            xml.CreateDataBaseXML(dataBase, "Default", "");
            // The later assertions list no "Other" entry and keep "Default" current, so this
            // second create call adds nothing.
            xml.CreateDataBaseXML(dataBase, "Other", "");
            xml.WriteMenu(dataBase, "Game", "");
            // With these flags the entry "Game" becomes "Play" and takes the new icon, while
            // "Default" stays current.
            xml.EditMenu(dataBase, new[] { "Default", "Game", "Play", "aWNvbg==" }, false, true);
            Assert.Equal("Default", xml.ReadDataBase(dataBase));
            Assert.Equal(new[] { "Default", "Play" }, xml.liConfigName);
            Assert.Equal("aWNvbg==", xml.liConfigIcon[1]);
            // With these flags "Play" becomes the current profile.
            xml.EditMenu(dataBase, new[] { "Play" }, true, false);
            Assert.Equal("Play", xml.ReadDataBase(dataBase));
            xml.DeleteConfig(dataBase, "Play");
            xml.ReadDataBase(dataBase);
            Assert.Equal(new[] { "Default" }, xml.liConfigName);
        }
    }
}
