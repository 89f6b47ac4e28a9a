/*
 * Rebuilds a TextBlock's inlines from a LinkString, interleaving its text parts with hyperlinks
 * supplied by the same multi-binding. values[0] is the target TextBlock and values[1] the
 * LinkString. Each link's Index selects a Hyperlink at values[Index + 2], whose content is
 * replaced by the link label. The text block is changed directly and Binding.DoNothing is
 * returned, so the binding never assigns a value itself.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using NationalInstruments.Web.ServerConfiguration.Utility;

namespace NationalInstruments.Web.ServerConfiguration.Converters
{
    internal sealed class LinkInsertingConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length < 2)
            {
                return DependencyProperty.UnsetValue;
            }

            var inlines = (values[0] as TextBlock)?.Inlines;
            var linkString = values[1] as LinkString;

            if (inlines == null || linkString == null)
            {
                return DependencyProperty.UnsetValue;
            }

            int textCount = linkString.TextParts.Count;
            int linkCount = linkString.Links.Count;

            var hyperlinks = new Hyperlink[linkCount];
            int index = 0;
            foreach (var indexLabelPair in linkString.Links)
            {
                // The offset of two skips the TextBlock and LinkString slots, so a link with Index
                // 0 reads values[2].
                int bindingIndex = indexLabelPair.Index + 2;
                if (values.Length <= bindingIndex)
                {
                    return DependencyProperty.UnsetValue;
                }

                var hyperlink = values[bindingIndex] as Hyperlink;
                if (hyperlink == null)
                {
                    return DependencyProperty.UnsetValue;
                }

                hyperlink.Inlines.Clear();
                hyperlink.Inlines.Add(indexLabelPair.Label);
                hyperlinks[index] = hyperlink;
                ++index;
            }

            // Every hyperlink is resolved before clearing, so a missing one leaves the current
            // inlines untouched.
            inlines.Clear();
            // Text and links alternate, text first: texts ["See ", " now"] with one link give "See
            // ", the link, then " now"; empty text parts are skipped.
            int count = Math.Max(textCount, linkCount);
            for (int i = 0; i < count; i++)
            {
                if (i < textCount && !string.IsNullOrEmpty(linkString.TextParts[i]))
                {
                    inlines.Add(linkString.TextParts[i]);
                }
                if (i < linkCount)
                {
                    inlines.Add(hyperlinks[i]);
                }
            }

            return Binding.DoNothing;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
