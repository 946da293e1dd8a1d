/*
 * Holds one page's state: a name, a read-only flag, source text and eight pattern strings in
 * groups A and B. Clone gives a shallow copy. GetHashCode folds every field into one value, so
 * callers can spot edits by comparing hashes taken before and after.
 */
using System;
using System.Text;

namespace RegexChk {
    public class AppDataPage {
        public Boolean    ReadOnly         = false;

        public String     Name             = String.Empty;
        public String     SrcText          = String.Empty;

        public String     Pattern_A_1      = String.Empty;
        public String     Pattern_A_2      = String.Empty;
        public String     Pattern_A_3      = String.Empty;
        public String     Pattern_A_4      = String.Empty;

        public String     Pattern_B_1      = String.Empty;
        public String     Pattern_B_2      = String.Empty;
        public String     Pattern_B_3      = String.Empty;
        public String     Pattern_B_4      = String.Empty;

        public AppDataPage() {
        }

        /// <summary>
        /// All fields are strings or a bool, so the shallow copy shares nothing mutable with the
        /// original.
        /// </summary>
        public AppDataPage Clone() {
            return (AppDataPage) this.MemberwiseClone();
        }

        public override Int32 GetHashCode() {
            StringBuilder sb = new StringBuilder();

            // Each field ends with a newline, which separates it from the next field in the
            // combined string.
            sb.AppendLine(Name);
            sb.AppendLine(ReadOnly.ToString());
            sb.AppendLine(SrcText);

            sb.AppendLine(Pattern_A_1);
            sb.AppendLine(Pattern_A_2);
            sb.AppendLine(Pattern_A_3);
            sb.AppendLine(Pattern_A_4);
            sb.AppendLine(Pattern_B_1);
            sb.AppendLine(Pattern_B_2);
            sb.AppendLine(Pattern_B_3);
            sb.AppendLine(Pattern_B_4);

            return sb.ToString().GetHashCode();
        }

    }
}
