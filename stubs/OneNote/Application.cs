// Stand-in for OneNote, the host program, which cannot run here. It has only the members that the
// project calls, and keeps the notebooks in one XML file in OneNote's hierarchy format: the file
// named by the environment variable ONENOTE_HIERARCHY, else Notebooks.xml in the current folder.
// Every call reads the file and every change is written back to it.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.OneNote
{
    public enum HierarchyScope { hsPages }

    public interface Application
    {
        void GetHierarchy(string startNodeId, HierarchyScope scope, out string hierarchyXml);
        void UpdateHierarchy(string changesXml);
        void GetPageContent(string pageId, out string pageXml);
        void UpdatePageContent(string pageChangesXml, DateTime expectedLastModified);
        void NavigateTo(string objectId);
    }

    public class ApplicationClass : Application
    {
        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("ONENOTE_HIERARCHY") ?? "Notebooks.xml"; }
        }

        public void GetHierarchy(string startNodeId, HierarchyScope scope, out string hierarchyXml)
        {
            hierarchyXml = XDocument.Load(FilePath).ToString();
        }

        /// <summary>
        /// The root's ID names the object whose children are given; they take the given order in
        /// the places they held among their siblings, and the given attributes.
        /// </summary>
        public void UpdateHierarchy(string changesXml)
        {
            var changes = Parse(changesXml);
            var doc = XDocument.Load(FilePath);
            var target = Find(doc, (string)changes.Root.Attribute("ID"));
            var siblings = target.Elements().ToList();
            var named = changes.Root.Elements().Select(change =>
            {
                var child = siblings.FirstOrDefault(s => (string)s.Attribute("ID") == (string)change.Attribute("ID"));
                if (child == null) throw NotFound();
                foreach (var attribute in change.Attributes())
                    child.SetAttributeValue(attribute.Name, attribute.Value);
                return child;
            }).ToList();

            var slot = 0;
            var ordered = siblings.Select(s => named.Contains(s) ? named[slot++] : s).ToList();
            target.Elements().Remove();
            target.Add(ordered);
            doc.Save(FilePath);
        }

        public void GetPageContent(string pageId, out string pageXml)
        {
            var page = new XElement(Find(XDocument.Load(FilePath), pageId));
            page.SetAttributeValue(XNamespace.Xmlns + "one", page.Name.NamespaceName);
            pageXml = page.ToString();
        }

        /// <summary>
        /// A Title replaces the page's title; every other child is appended to the page.
        /// </summary>
        public void UpdatePageContent(string pageChangesXml, DateTime expectedLastModified)
        {
            var changes = Parse(pageChangesXml);
            var doc = XDocument.Load(FilePath);
            var page = Find(doc, (string)changes.Root.Attribute("ID"));
            foreach (var element in changes.Root.Elements())
            {
                if (element.Name.LocalName != "Title")
                    page.Add(element);
                else if (page.Element(element.Name) != null)
                    page.Element(element.Name).ReplaceWith(element);
                else
                    page.AddFirst(element);
            }
            doc.Save(FilePath);
        }

        /// <summary>
        /// Marks the object and its ancestors as currently viewed, and nothing else.
        /// </summary>
        public void NavigateTo(string objectId)
        {
            var doc = XDocument.Load(FilePath);
            var target = Find(doc, objectId);
            doc.Descendants().Attributes("isCurrentlyViewed").Remove();
            foreach (var element in target.AncestorsAndSelf().Where(e => e != doc.Root))
                element.SetAttributeValue("isCurrentlyViewed", "true");
            doc.Save(FilePath);
        }

        static XDocument Parse(string xml)
        {
            try
            {
                return XDocument.Parse(xml);
            }
            catch (XmlException)
            {
                throw new COMException("Exception from HRESULT: 0x80042001", unchecked((int)0x80042001));
            }
        }

        static XElement Find(XDocument doc, string id)
        {
            var element = doc.Descendants().FirstOrDefault(e => id != null && (string)e.Attribute("ID") == id);
            if (element == null) throw NotFound();
            return element;
        }

        static COMException NotFound()
        {
            return new COMException("Exception from HRESULT: 0x80042014", unchecked((int)0x80042014));
        }
    }
}
