using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace RegexChk {
    public static class AppData {
        public static List<AppDataPage>  Pages            = new List<AppDataPage>();
        public static Int32              CurrentPage      = 0;
        public static AppSettings        Settings         = new AppSettings();

        static readonly String           PagesPath        = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pages.xml");
        static readonly String           SettingsPath     = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml");

        /// <summary>
        /// Reads Pages.xml and Settings.xml from the program's folder; a missing file gives the
        /// defaults, ten empty pages and new AppSettings().
        /// </summary>
        public static void Load() {
            Settings = File.Exists(SettingsPath) ? (AppSettings) Read(SettingsPath, typeof(AppSettings)) : new AppSettings();

            if(File.Exists(PagesPath)) {
                Pages = (List<AppDataPage>) Read(PagesPath, typeof(List<AppDataPage>));
            } else {
                Pages = new List<AppDataPage>();

                for(Int32 i = 1; i <= 10; i++) {
                    Pages.Add(new AppDataPage { Name = "Page" + i });
                }
            }

            CurrentPage = 0;
        }

        public static void Save() {
            Write(PagesPath, Pages);
            Write(SettingsPath, Settings);
        }

        static Object Read(String path, Type type) {
            // An XmlTextReader keeps all white space, so a pattern of spaces alone comes back as it was.
            using(XmlTextReader reader = new XmlTextReader(path)) {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        static void Write(String path, Object value) {
            // Entitized, so the \r of a text's line breaks survives the reader's line-end normalization.
            using(XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize })) {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
            }
        }
    }
}
