using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WelveDex;
using Xunit;

namespace OneNoteSort.Tests
{
    /// <summary>
    /// Each test works on its own copy of the sample notebooks, named through ONENOTE_HIERARCHY; the
    /// tests run one at a time because they share that variable.
    /// </summary>
    [Collection("Hierarchy file")]
    public abstract class HierarchyFileTest : IDisposable
    {
        protected readonly string FilePath = Path.GetTempFileName();

        protected HierarchyFileTest()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Notebooks.xml"), FilePath, true);
            Environment.SetEnvironmentVariable("ONENOTE_HIERARCHY", FilePath);
        }

        public void Dispose()
        {
            File.Delete(FilePath);
        }

        /// <summary>
        /// The names of the stored children of the object with this ID, in the file's order.
        /// </summary>
        protected string[] StoredNames(string id)
        {
            return XDocument.Load(FilePath).Descendants().First(e => (string)e.Attribute("ID") == id)
                .Elements().Select(e => (string)e.Attribute("name")).ToArray();
        }

        protected static OnenoteSection Section(OnenoteHierarchy hierarchy, string name)
        {
            return hierarchy.Notebooks.SelectMany(n => n.AllSections).First(s => s.Name == name);
        }

        protected static string[] Names(System.Collections.Generic.IEnumerable<OnenoteBaseType> items)
        {
            return items.Select(i => i.Name).ToArray();
        }
    }
}
