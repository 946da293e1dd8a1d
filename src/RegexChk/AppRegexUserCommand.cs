/*
 * Pairs a pattern string with a description. Clone returns a shallow copy, and GetHashCode hashes
 * both strings joined line by line, so the hash changes when either one is edited.
 */
using System;
using System.Text;

namespace RegexChk {
    public class AppRegexUserCommand {
        public String     Pattern          = String.Empty;
        public String     Description      = String.Empty;

        public AppRegexUserCommand() {
        }

        public AppRegexUserCommand Clone() {
            return (AppRegexUserCommand) this.MemberwiseClone();
        }

        public override Int32 GetHashCode() {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(Pattern);
            sb.AppendLine(Description);

            return sb.ToString().GetHashCode();
        }
    }

}
