/*
 * Checks that the built WPF program carries its compiled windows. It loads the assembly only to
 * read its g.resources manifest resource, collects each entry's key with a ResourceReader, and
 * then looks for the main window and credentials BAML entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using Xunit;

namespace Desktop.Tests
{
    public class WpfStartTests
    {
        // WPF doesn't run here: the built program's resources are read without loading a WPF type.
        [Fact]
        public void TheWindowsLieWhereTheStartupUriAndTheirOwnUrisPoint()
        {
            var program = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ValroVia.WPF.exe"));
            var names = new List<string>();
            using (var reader = new ResourceReader(program.GetManifestResourceStream("ValroVia.WPF.g.resources")))
            {
                var entries = reader.GetEnumerator();
                while (entries.MoveNext())
                    names.Add((string)entries.Key);
            }
            Assert.Contains("mainwindow.baml", names);
            Assert.Contains("credentials.baml", names);
        }
    }
}
