// Stand-in for the 1.9 command line parser, which no package registry serves: only the members
// that this program calls, written from its callers.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CommandLine.Parsing;

namespace CommandLine
{
    /// <summary>
    /// Fills the properties marked with OptionAttribute from "--name value", "--name=value" or, for
    /// a bool, "--name" alone.
    /// </summary>
    public sealed class Parser
    {
        private static readonly Parser DefaultParser = new Parser();

        public static Parser Default
        {
            get
            {
                return DefaultParser;
            }
        }

        /// <summary>
        /// Returns false when any argument is an unknown option, a stray word, or lacks a value
        /// of the option's type; the options that did parse keep their values.
        /// </summary>
        public bool ParseArguments(string[] args, object options)
        {
            IParserState state = new ParserState();
            for (int i = 0; i < args.Length; i++)
            {
                PresentParserState result = ParseArgument(args, i, options);
                if (result.HasFlag(PresentParserState.Failure))
                {
                    state.Errors.Add(new ParsingError());
                }
                if (result.HasFlag(PresentParserState.MoveOnNextElement))
                {
                    i++;
                }
            }
            return state.Errors.Count == 0;
        }

        private static PresentParserState ParseArgument(string[] args, int index, object options)
        {
            string argument = args[index];
            if (!argument.StartsWith("--", StringComparison.Ordinal))
            {
                return PresentParserState.Failure;
            }

            string name = argument.Substring(2);
            string value = null;
            int separator = name.IndexOf('=');
            if (separator >= 0)
            {
                value = name.Substring(separator + 1);
                name = name.Substring(0, separator);
            }

            PropertyInfo property = options.GetType().GetProperties().FirstOrDefault(
                p => p.GetCustomAttribute<OptionAttribute>()?.LongName == name);
            if (property == null)
            {
                return PresentParserState.Failure;
            }

            PresentParserState state = PresentParserState.Success;
            if (value == null)
            {
                if (property.PropertyType == typeof(bool))
                {
                    property.SetValue(options, true);
                    return state;
                }
                if (index + 1 >= args.Length)
                {
                    return PresentParserState.Failure;
                }
                value = args[index + 1];
                state |= PresentParserState.MoveOnNextElement;
            }

            object converted = Convert(value, property.PropertyType);
            if (converted == null)
            {
                // The value is still consumed, so it is not taken for a stray word.
                return PresentParserState.Failure | (state & PresentParserState.MoveOnNextElement);
            }
            property.SetValue(options, converted);
            return state;
        }

        /// <summary>
        /// Gives null when the text is no value of the type.
        /// </summary>
        private static object Convert(string value, Type type)
        {
            if (type == typeof(string))
            {
                return value;
            }
            if (type == typeof(bool))
            {
                return bool.TryParse(value, out bool flag) ? (object)flag : null;
            }
            if (type == typeof(int))
            {
                return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? (object)number : null;
            }
            if (type == typeof(Uri))
            {
                // Relative first: Mono would otherwise read "/page" as an absolute file path.
                if (Uri.TryCreate(value, UriKind.Relative, out Uri uri) || Uri.TryCreate(value, UriKind.Absolute, out uri))
                {
                    return uri;
                }
            }
            return null;
        }
    }
}
