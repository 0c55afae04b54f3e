namespace Minovel.Properties
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    [SettingsProvider(typeof(UserConfigProvider))]
    internal sealed partial class Settings
    {
    }

    /// <summary>
    /// The default provider. Under Mono it keeps user.config apart from the file that
    /// ConfigurationManager names (the one the .mcs files are copied from and to); there this one
    /// reads and writes that file, in the same layout.
    /// </summary>
    internal sealed class UserConfigProvider : LocalFileSettingsProvider
    {
        private static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;
        private const string Sys = ", System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

        internal static string FilePath => ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;

        private static XElement Child(XElement p, string name)
        {
            var e = p.Element(name);
            if (e == null) p.Add(e = new XElement(name));
            return e;
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            if (!OnMono) return base.GetPropertyValues(context, properties);
            var sec = File.Exists(FilePath) ? XDocument.Load(FilePath).Root.Element("userSettings")?.Element((string)context["GroupName"]) : null;
            var r = new SettingsPropertyValueCollection();
            foreach (SettingsProperty p in properties)
            {
                var v = new SettingsPropertyValue(p);
                var e = sec?.Elements("setting").FirstOrDefault(x => (string)x.Attribute("name") == p.Name)?.Element("value");
                if (e != null) v.SerializedValue = e.Value;
                r.Add(v);
            }
            return r;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            if (!OnMono) { base.SetPropertyValues(context, values); return; }
            string path = FilePath, g = (string)context["GroupName"];
            var doc = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("configuration", new XElement("configSections",
                new XElement("sectionGroup", new XAttribute("name", "userSettings"), new XAttribute("type", "System.Configuration.UserSettingsGroup" + Sys),
                    new XElement("section", new XAttribute("name", g), new XAttribute("type", "System.Configuration.ClientSettingsSection" + Sys),
                        new XAttribute("allowExeDefinition", "MachineToLocalUser"), new XAttribute("requirePermission", "false"))))));
            var sec = Child(Child(doc.Root, "userSettings"), g);
            foreach (SettingsPropertyValue v in values)
            {
                if (!v.IsDirty) continue;
                var e = sec.Elements("setting").FirstOrDefault(x => (string)x.Attribute("name") == v.Name);
                if (e == null) sec.Add(e = new XElement("setting", new XAttribute("name", v.Name), new XAttribute("serializeAs", "String")));
                e.SetElementValue("value", v.SerializedValue);
                v.IsDirty = false;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            doc.Save(path);
        }
    }
}
