using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace OBTAFEN
{
    /// <summary>
    /// Reads and writes the profile database (the list of profiles and the current one) and the
    /// profile files (details, setup, keys, commands, macros, texts and shortcuts).
    /// Layout of a profile file:
    /// &lt;Config&gt; &lt;Detail Name Icon IsApp AppPath AppName Lock/&gt;
    /// &lt;Setup Shift Wheel Tracking Dbclick/&gt; &lt;Keys Code&gt;&lt;Key Name/&gt;x7&lt;/Keys&gt;
    /// &lt;Title Value/&gt; &lt;Commands&gt;&lt;Command Name Text Data/&gt;&lt;/Commands&gt;
    /// &lt;Hooks&gt;&lt;Hook Name Text&gt;&lt;Record Value/&gt;&lt;/Hook&gt;&lt;/Hooks&gt;
    /// &lt;Texts&gt;&lt;Text Name Value/&gt;&lt;/Texts&gt; &lt;Opens&gt;&lt;Open Name Kind Target IsFile/&gt;&lt;/Opens&gt;
    /// &lt;/Config&gt;. The database: &lt;DataBase Current&gt;&lt;Config Name Icon/&gt;&lt;/DataBase&gt;.
    /// </summary>
    public class XmlRW
    {
        public FrmMain myFrmMain;

        public List<string> liConfigName = new List<string>();
        public List<string> liConfigIcon = new List<string>();
        public int ConfigFilesNum = 0;
        public bool isSameConfigFile = false;

        public List<string> liConfigDetail = new List<string>();
        public List<string> liSetupDetail = new List<string>();
        public List<string> liKeyName = new List<string>();
        public string liKeyCode = string.Empty;
        /// <summary>
        /// The restore point of the keys for CommandForm.CancelKeys; null until keys are loaded.
        /// </summary>
        public List<string> liKeyResName = null;
        public string liKeyResCode = string.Empty;

        public List<string> liCommandName = new List<string>();
        public List<string> liCommandText = new List<string>();
        public List<string> liCommandData = new List<string>();
        public int CommandsNum = 0;
        public bool isSameCommand = false;

        public List<string> liHookName = new List<string>();
        public ArrayList liHookKeyRecord = new ArrayList();
        public int HooksNum = 0;
        public bool isSameHook = false;

        public List<string> liTextName = new List<string>();
        public List<string> liTextCommand = new List<string>();
        public int TextsNum = 0;
        public bool isSameText = false;

        public List<string> liOpenName = new List<string>();
        public List<string> liOpenCommand = new List<string>();
        public int OpensNum = 0;
        public bool isSameOpen = false;

        private static readonly string[] DetailNames = { "Name", "Icon", "IsApp", "AppPath", "AppName", "Lock" };
        private static readonly string[] SetupNames = { "Shift", "Wheel", "Tracking", "Dbclick" };
        private static readonly string[] OpenNames = { "Kind", "Target", "IsFile" };

        #region file access
        private static XDocument Load(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// New lines and tabs are written as character references, so every value reads back as
        /// it was written.
        /// </summary>
        private static void Save(XDocument doc, string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize };
            using (FileStream stream = File.Create(path))
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                doc.Save(writer);
            }
        }

        private static void Update(string path, Action<XElement> change)
        {
            XDocument doc = Load(path);
            change(doc.Root);
            Save(doc, path);
        }

        private static XElement Section(XElement root, string name)
        {
            XElement section = root.Element(name);
            if (section == null)
            {
                section = new XElement(name);
                root.Add(section);
            }
            return section;
        }

        private static string Value(XElement element, string attribute)
        {
            return element == null ? string.Empty : ((string)element.Attribute(attribute) ?? string.Empty);
        }

        private static List<XElement> Records(string path, string section)
        {
            return Section(Load(path).Root, section).Elements().ToList();
        }

        private static XElement Find(XElement root, string section, string name)
        {
            return Section(root, section).Elements().FirstOrDefault(e => Value(e, "Name") == name);
        }

        private static void SetValues(XElement element, string[] names, string[] values, int offset)
        {
            for (int i = 0; i < names.Length; i++)
            {
                element.SetAttributeValue(names[i], values[offset + i]);
            }
        }
        #endregion

        #region database
        /// <summary>
        /// Creates the database with one profile, which is also the current one, unless it exists.
        /// </summary>
        public void CreateDataBaseXML(string path, string configName, string configIcon)
        {
            if (!File.Exists(path))
            {
                Save(new XDocument(new XElement("DataBase", new XAttribute("Current", configName),
                    new XElement("Config", new XAttribute("Name", configName), new XAttribute("Icon", configIcon)))), path);
            }
        }

        /// <summary>
        /// Fills liConfigName, liConfigIcon and ConfigFilesNum and returns the current profile's name.
        /// </summary>
        public string ReadDataBase(string path)
        {
            XElement root = Load(path).Root;
            liConfigName = root.Elements("Config").Select(e => Value(e, "Name")).ToList();
            liConfigIcon = root.Elements("Config").Select(e => Value(e, "Icon")).ToList();
            ConfigFilesNum = liConfigName.Count;
            return Value(root, "Current");
        }

        public void WriteMenu(string path, string configName, string configIcon)
        {
            Update(path, root => root.Add(new XElement("Config", new XAttribute("Name", configName), new XAttribute("Icon", configIcon))));
        }

        /// <summary>
        /// With isEdit, the entry named data[1] is renamed to data[2] with the icon data[3]; with
        /// isCurrent, data[0] becomes the current profile.
        /// </summary>
        public void EditMenu(string path, string[] data, bool isCurrent, bool isEdit)
        {
            Update(path, root =>
            {
                if (isEdit)
                {
                    XElement entry = root.Elements("Config").FirstOrDefault(e => Value(e, "Name") == data[1]);
                    if (entry != null)
                    {
                        entry.SetAttributeValue("Name", data[2]);
                        entry.SetAttributeValue("Icon", data[3]);
                    }
                }
                if (isCurrent)
                {
                    root.SetAttributeValue("Current", data[0]);
                }
            });
        }

        public void DeleteConfig(string path, string configName)
        {
            Update(path, root => root.Elements("Config").Where(e => Value(e, "Name") == configName).Remove());
        }

        public void TraversalConfigFiles(string path, string configName)
        {
            ReadDataBase(path);
            isSameConfigFile = liConfigName.Contains(configName);
        }
        #endregion

        #region profile
        /// <summary>
        /// Creates an empty profile file; returns true when the file was already there.
        /// </summary>
        public bool CreateConfigXML(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }
            Save(new XDocument(new XElement("Config", new XElement("Detail"), new XElement("Setup"), new XElement("Keys"),
                new XElement("Title"), new XElement("Commands"), new XElement("Hooks"), new XElement("Texts"), new XElement("Opens"))), path);
            return false;
        }

        /// <summary>
        /// Writes the 19 values of a profile: the six details, shift, wheel, tracking,
        /// double-click, the key codes, the seven key names and the title.
        /// </summary>
        public void WriteConfigDetail(string path, string[] values)
        {
            Update(path, root =>
            {
                SetValues(Section(root, "Detail"), DetailNames, values, 0);
                SetValues(Section(root, "Setup"), SetupNames, values, 6);
                XElement keys = Section(root, "Keys");
                keys.RemoveAll();
                keys.SetAttributeValue("Code", values[10]);
                for (int i = 11; i < 18; i++)
                {
                    keys.Add(new XElement("Key", new XAttribute("Name", values[i])));
                }
                Section(root, "Title").SetAttributeValue("Value", values[18]);
            });
        }

        /// <summary>
        /// Rewrites only the six details: name, icon, isApp, program path, program name, lock flag.
        /// </summary>
        public void EditConfigDetail(string path, string[] values)
        {
            Update(path, root => SetValues(Section(root, "Detail"), DetailNames, values, 0));
        }

        public void ReadConfigDetail(string path)
        {
            XElement detail = Section(Load(path).Root, "Detail");
            liConfigDetail = DetailNames.Select(n => Value(detail, n)).ToList();
        }

        public void ReadSetUp(string path)
        {
            XElement setup = Section(Load(path).Root, "Setup");
            liSetupDetail = SetupNames.Select(n => Value(setup, n)).ToList();
        }

        public void EditSetup(string path, string[] values)
        {
            Update(path, root => SetValues(Section(root, "Setup"), SetupNames, values, 0));
        }

        /// <summary>
        /// Fills liKeyCode and a new liKeyName list, so a restore point that holds the old list
        /// keeps it.
        /// </summary>
        public void ReadKeys(string path)
        {
            XElement keys = Section(Load(path).Root, "Keys");
            liKeyCode = Value(keys, "Code");
            liKeyName = keys.Elements("Key").Select(e => Value(e, "Name")).ToList();
        }

        public void EditKeys(string path, string keyCode, string[] keyNames)
        {
            Update(path, root =>
            {
                XElement keys = Section(root, "Keys");
                keys.RemoveAll();
                keys.SetAttributeValue("Code", keyCode);
                foreach (string name in keyNames)
                {
                    keys.Add(new XElement("Key", new XAttribute("Name", name)));
                }
            });
        }
        #endregion

        #region commands
        public int ReadCommands(string path)
        {
            List<XElement> commands = Records(path, "Commands");
            liCommandName = commands.Select(e => Value(e, "Name")).ToList();
            liCommandText = commands.Select(e => Value(e, "Text")).ToList();
            liCommandData = commands.Select(e => Value(e, "Data")).ToList();
            CommandsNum = commands.Count;
            return CommandsNum;
        }

        /// <summary>
        /// detail holds the button name, the text and the code.
        /// </summary>
        public void WriteCommand(string path, string[] detail)
        {
            Update(path, root => Section(root, "Commands").Add(new XElement("Command",
                new XAttribute("Name", detail[0]), new XAttribute("Text", detail[1]), new XAttribute("Data", detail[2]))));
        }

        public void EditCommand(string path, string lastName, string[] detail)
        {
            Update(path, root =>
            {
                XElement command = Find(root, "Commands", lastName);
                if (command != null)
                {
                    command.SetAttributeValue("Name", detail[0]);
                    command.SetAttributeValue("Text", detail[1]);
                    command.SetAttributeValue("Data", detail[2]);
                }
            });
        }

        public void DeleteCommand(string path, string commandText)
        {
            Update(path, root => Section(root, "Commands").Elements().Where(e => Value(e, "Text") == commandText).Remove());
        }

        public void DeleteAllCommands(string path)
        {
            Update(path, root => Section(root, "Commands").RemoveAll());
        }

        /// <summary>
        /// Sets isSameCommand when a command with this code is in the list.
        /// </summary>
        public void TraversalCommands(string path, string commandData)
        {
            isSameCommand = Records(path, "Commands").Any(e => Value(e, "Data") == commandData);
        }

        /// <summary>
        /// Gives the commands with this text the code baseCode + index (used to renumber the
        /// commands of macros, texts or shortcuts after one of them is deleted).
        /// </summary>
        public void modifyCmdData(int index, string commandText, string path, int baseCode)
        {
            string code = (baseCode + index).ToString();
            Update(path, root =>
            {
                foreach (XElement command in Section(root, "Commands").Elements().Where(e => Value(e, "Text") == commandText))
                {
                    command.SetAttributeValue("Name", "imageButton" + code);
                    command.SetAttributeValue("Data", code);
                }
            });
        }
        #endregion

        #region macros
        /// <summary>
        /// Fills liHookName and liHookKeyRecord (one list of "downUp extKey sleeptime vCode name"
        /// records per macro) and returns the number of macros.
        /// </summary>
        public int ReadHooks(string path)
        {
            List<XElement> hooks = Records(path, "Hooks");
            liHookName = hooks.Select(e => Value(e, "Name")).ToList();
            liHookKeyRecord = new ArrayList();
            foreach (XElement hook in hooks)
            {
                liHookKeyRecord.Add(new ArrayList(hook.Elements("Record").Select(e => Value(e, "Value")).ToList()));
            }
            HooksNum = hooks.Count;
            return HooksNum;
        }

        private static void SetHook(XElement hook, string text, ArrayList records)
        {
            hook.SetAttributeValue("Text", text);
            hook.Elements("Record").Remove();
            foreach (object record in records)
            {
                hook.Add(new XElement("Record", new XAttribute("Value", record.ToString())));
            }
        }

        public void WriteHook(string path, string name, string text, ArrayList records)
        {
            Update(path, root =>
            {
                XElement hook = new XElement("Hook", new XAttribute("Name", name));
                SetHook(hook, text, records);
                Section(root, "Hooks").Add(hook);
            });
        }

        public void EditHook(string path, string name, string text, ArrayList records)
        {
            Update(path, root =>
            {
                XElement hook = Find(root, "Hooks", name);
                if (hook != null)
                {
                    SetHook(hook, text, records);
                }
            });
        }

        /// <summary>
        /// The display text of the macro, its entries separated by spaces.
        /// </summary>
        public string SelectHook(string path, string name)
        {
            return Value(Find(Load(path).Root, "Hooks", name), "Text");
        }

        public void DeleteHook(string path, string name)
        {
            Update(path, root => Section(root, "Hooks").Elements().Where(e => Value(e, "Name") == name).Remove());
        }

        public void TraversalHooks(string path, string name)
        {
            isSameHook = Find(Load(path).Root, "Hooks", name) != null;
        }
        #endregion

        #region texts
        public int ReadTexts(string path)
        {
            List<XElement> texts = Records(path, "Texts");
            liTextName = texts.Select(e => Value(e, "Name")).ToList();
            liTextCommand = texts.Select(e => Value(e, "Value")).ToList();
            TextsNum = texts.Count;
            return TextsNum;
        }

        public void WriteText(string path, string name, string text)
        {
            Update(path, root => Section(root, "Texts").Add(new XElement("Text", new XAttribute("Name", name), new XAttribute("Value", text))));
        }

        public void EditText(string path, string name, string text)
        {
            Update(path, root =>
            {
                XElement entry = Find(root, "Texts", name);
                if (entry != null)
                {
                    entry.SetAttributeValue("Value", text);
                }
            });
        }

        public string SelectText(string path, string name)
        {
            return Value(Find(Load(path).Root, "Texts", name), "Value");
        }

        public void DeleteText(string path, string name)
        {
            Update(path, root => Section(root, "Texts").Elements().Where(e => Value(e, "Name") == name).Remove());
        }

        public void TraversalTexts(string path, string name)
        {
            isSameText = Find(Load(path).Root, "Texts", name) != null;
        }
        #endregion

        #region shortcuts
        /// <summary>
        /// Fills liOpenName and liOpenCommand (the file, folder or address each one opens) and
        /// returns the number of shortcuts.
        /// </summary>
        public int ReadOpens(string path)
        {
            List<XElement> opens = Records(path, "Opens");
            liOpenName = opens.Select(e => Value(e, "Name")).ToList();
            liOpenCommand = opens.Select(e => Value(e, "Target")).ToList();
            OpensNum = opens.Count;
            return OpensNum;
        }

        /// <summary>
        /// detail holds the kind ("0" a program, file or folder, "1" a web address), the target and
        /// whether it is a file.
        /// </summary>
        public void WriteOpen(string path, string name, string[] detail)
        {
            Update(path, root =>
            {
                XElement entry = new XElement("Open", new XAttribute("Name", name));
                SetValues(entry, OpenNames, detail, 0);
                Section(root, "Opens").Add(entry);
            });
        }

        public void EditOpen(string path, string name, string[] detail)
        {
            Update(path, root =>
            {
                XElement entry = Find(root, "Opens", name);
                if (entry != null)
                {
                    SetValues(entry, OpenNames, detail, 0);
                }
            });
        }

        /// <summary>
        /// { kind, target, isFile } of the named shortcut.
        /// </summary>
        public string[] SelectOpen(string path, string name)
        {
            XElement entry = Find(Load(path).Root, "Opens", name);
            return OpenNames.Select(n => Value(entry, n)).ToArray();
        }

        public void DeleteOpen(string path, string name)
        {
            Update(path, root => Section(root, "Opens").Elements().Where(e => Value(e, "Name") == name).Remove());
        }

        public void TraversalOpens(string path, string name)
        {
            isSameOpen = Find(Load(path).Root, "Opens", name) != null;
        }
        #endregion
    }
}
