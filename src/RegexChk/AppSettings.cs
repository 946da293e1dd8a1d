/*
 * Application settings with defaults set in the constructor, plus a content hash used to spot
 * changes.
 */
using System;
using System.Text;

namespace RegexChk {
    public class AppSettings {
        public Int64                     SD;
        public Int32                     Timeout;
        public String                    FontName;
        public Single                    FontSize;

        public AppRegexUserCommand[]     RegexUserCommands;

        public AppSettings() {
            // SD starts at DateTime.MinValue in ticks and, unlike the other fields, is not part of
            // the hash.
            SD       = DateTime.MinValue.Ticks;
            Timeout  = 5;
            FontName = "MS UI Gothic";
            FontSize = 10;
        }

        public override Int32 GetHashCode() {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(Timeout.ToString());
            sb.AppendLine(FontName);
            sb.AppendLine(FontSize.ToString());

            if(RegexUserCommands != null) {
                foreach(AppRegexUserCommand v in RegexUserCommands) {
                    // Each command adds its own hash on its own line. A null array adds nothing,
                    // so a null array and an empty one give the same hash.
                    sb.AppendLine(v.GetHashCode().ToString());
                }
            }

            return sb.ToString().GetHashCode();
        }
    }
}
