using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    /// <summary>
    /// Splits a format such as "See {0:the manual} first" into the texts around the links and the
    /// links, each with the index of its hyperlink and its label.
    /// </summary>
    public class LinkString
    {
        private static readonly Regex LinkPattern = new Regex(@"\{(\d+):([^}]*)\}");

        public LinkString(string format)
        {
            var textParts = new List<string>();
            var links = new List<(int Index, string Label)>();
            int start = 0;
            foreach (Match match in LinkPattern.Matches(format))
            {
                textParts.Add(format.Substring(start, match.Index - start));
                links.Add((int.Parse(match.Groups[1].Value), match.Groups[2].Value));
                start = match.Index + match.Length;
            }
            textParts.Add(format.Substring(start));
            TextParts = textParts;
            Links = links;
        }

        public IList<string> TextParts { get; }

        public IList<(int Index, string Label)> Links { get; }
    }
}
