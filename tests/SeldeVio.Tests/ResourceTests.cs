/*
 * Reads the names in the program assembly's compiled WPF resource bundle and checks that the
 * views, theme and splash image it needs at run time are present.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using NationalInstruments.Web.ServerConfiguration;
using Xunit;

namespace SeldeVio.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void ProgramHoldsTheXamlItLoadsAndTheSplashImage()
        {
            var names = new HashSet<string>();
            // The bundle takes its name from the assembly. If it were missing the stream would be
            // null, and ResourceReader would throw, failing the test.
            using (Stream stream = typeof(Options).Assembly.GetManifestResourceStream("SeldeVio.g.resources"))
            using (var reader = new ResourceReader(stream))
            {
                IDictionaryEnumerator entries = reader.GetEnumerator();
                while (entries.MoveNext())
                {
                    // Keys are lower-case paths with .xaml compiled to .baml, so the expected
                    // names below use that form.
                    names.Add((string)entries.Key);
                }
            }

            // What the hand-written InitializeComponent methods, the splash screen and the themes load.
            Assert.Subset(
                names,
                new HashSet<string>
                {
                    "app.baml",
                    "mainwindow.baml",
                    "views/appauthorization.baml",
                    "views/appprivilege.baml",
                    "views/appprivilegeeditor.baml",
                    "views/authenticationsettings.baml",
                    "views/applicationloaderrordialog.baml",
                    "images/splash.png",
                    "themes/generic.baml"
                });
        }
    }
}
