using System.IO;
using System.Linq;
using Xunit;

namespace OBTAFEN.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesTheDataAndLaterStartsReuseIt()
        {
            FrmMain frm = Harness.Start();
            string profile = Path.Combine(Harness.Dir, "XML", "Default.xml");
            Assert.True(File.Exists(Path.Combine(Harness.Dir, "DataBase.xml")));
            Assert.True(File.Exists(profile));
            Assert.Equal("Default", new XmlRW().ReadDataBase(frm.m_sDataBaseFileDir));
            Assert.Equal(new[] { 2, 4, 5 }, frm.commandFrm.m_nKeyData);
            string[] log = Harness.LogLines();
            Assert.Contains("SystemParametersInfo action=0x71 uiParam=10 pvParam=10 winIni=0x3", log);
            Assert.Contains("SystemParametersInfo action=0x20 uiParam=700 pvParam=0 winIni=0x3", log);
            Harness.Stop(frm);

            XmlRW xml = new XmlRW();
            xml.ReadKeys(profile);
            xml.EditKeys(profile, "0 1 50 6 7 4 5", xml.liKeyName.ToArray());
            frm = Harness.Start(false);
            Assert.Equal(new[] { 50, 4, 5 }, frm.commandFrm.m_nKeyData);
            Assert.Single(Directory.GetFiles(Path.Combine(Harness.Dir, "XML")));
            Harness.Stop(frm);
        }
    }
}
