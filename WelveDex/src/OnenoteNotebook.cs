/*
 * Represents one OneNote notebook parsed from a hierarchy XML element, building its direct
 * sections and section groups as child objects and exposing counts and the currently viewed
 * section. SortSections reorders those children by sending small XML documents with only IDs and
 * names to OneNote through UpdateHierarchy, and can recurse into groups and sections.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.OneNote;

namespace WelveDex
{
    [DebuggerDisplay("Name: {Name} SectionGroups: {SectionGroups.Count} Sections: {Sections.Count}")]
    public class OnenoteNotebook : OnenoteNotebookOrSectionGroup
    {
        private OnenoteHierarchy Parent { get; set; }
        public string NickName { get; set; }
        public string Color { get; set; }
        public List<OnenoteSectionGroup> SectionGroups { get; set; }
        public List<OnenoteSection> Sections { get; set; }
        /// <summary>
        /// Created empty in the constructor before any child section or group is built;
        /// CurrentSection searches this list.
        /// </summary>
        public List<OnenoteSection> AllSections { get; set; }

        public int TotalSectionCount
        {
            get
            {
                // Sections in the recycle bin are skipped, and group totals are added recursively;
                // e.g. 3 direct sections with 1 recycled plus a group reporting 4 gives 2 + 4 = 6.
                int sectionCount = Sections.Count(s => !s.IsInRecycleBin);
                sectionCount += SectionGroups.Sum(sectionGroup => sectionGroup.TotalSectionCount);
                return sectionCount;
            }
        }

        public int TotalPageCount
        {
            get
            {
                // Unlike TotalSectionCount, this sum does not filter out recycle-bin sections.
                return (Sections.Sum(section => section.TotalPageCount)) + (SectionGroups.Sum(sectionGroup => sectionGroup.TotalPageCount));
            }
        }

        /// <summary>
        /// List.Find returns null when no section in AllSections is marked as currently viewed.
        /// </summary>
        public OnenoteSection CurrentSection { get { return AllSections.Find(s => s.IsCurrentlyViewed); } }

        public OnenoteNotebook(OnenoteHierarchy parent, XElement notebookXElement, XNamespace onNamespace, Application onApp)
        {
            _xElementRepresentation = notebookXElement;
            Parent = parent;
            ParentNotebook = this;
            Id = (string)notebookXElement.Attribute("ID");
            Name = (string)notebookXElement.Attribute("name");
            // A missing attribute casts to a null string, which Convert.ToDateTime turns into
            // DateTime.MinValue; the text is parsed with the current culture.
            LastModifiedTime = Convert.ToDateTime((string)notebookXElement.Attribute("lastModifiedTime"));
            NickName = (string)notebookXElement.Attribute("nickname");
            Path = (string)notebookXElement.Attribute("path");
            Color = (string)notebookXElement.Attribute("color");
            // Absent boolean attributes default to false through the nullable cast.
            IsCurrentlyViewed = (bool?)notebookXElement.Attribute("isCurrentlyViewed") ?? false;
            ReadOnly = (bool?)notebookXElement.Attribute("readOnly") ?? false;
            OnNamespace = onNamespace;
            OnenoteApplication = onApp;
            AllSections = new List<OnenoteSection>();
            // Only direct child elements named Section in the OneNote namespace are taken; each
            // receives this notebook as its parent.
            Sections = notebookXElement.Elements().Where(sectionXElement => sectionXElement.Name == OnNamespace + "Section").Select(sectionXElement => new OnenoteSection(this, sectionXElement, OnNamespace, OnenoteApplication)).ToList();
            SectionGroups = notebookXElement.Elements().Where(sectionGroupXElement => sectionGroupXElement.Name == OnNamespace + "SectionGroup").Select(sectionGroupXElement => new OnenoteSectionGroup(this, sectionGroupXElement, OnNamespace, OnenoteApplication)).ToList();
        }

        /// <summary>
        /// Sections are reordered first and section groups second, as two separate UpdateHierarchy
        /// calls scoped to this notebook's ID.
        /// </summary>
        public void SortSections(SortOrder sortOrder, bool isRecursive, SortBy sortBy)
        {
            var inMemoryDoc = new XDocument();
            if (sortOrder == SortOrder.Ascending)
            {
                // Each Section element carries only ID and name; the order of the elements is the
                // new order.
                if (sortBy == SortBy.Name)
                    inMemoryDoc = new XDocument(new XElement(OnNamespace + "Notebook", Sections.OrderBy(s => s.Name).Select(s => new XElement(OnNamespace + "Section", new XAttribute("ID", s.Id), new XAttribute("name", s.Name)))));
                else if (sortBy == SortBy.LastModifiedTime)
                    inMemoryDoc = new XDocument(new XElement(OnNamespace + "Notebook", Sections.OrderBy(s => s.LastModifiedTime).Select(s => new XElement(OnNamespace + "Section", new XAttribute("ID", s.Id), new XAttribute("name", s.Name)))));
            }
            else
            {
                if (sortBy == SortBy.Name)
                    inMemoryDoc = new XDocument(new XElement(OnNamespace + "Notebook", Sections.OrderByDescending(s => s.Name).Select(s => new XElement(OnNamespace + "Section", new XAttribute("ID", s.Id), new XAttribute("name", s.Name)))));
                else if (sortBy == SortBy.LastModifiedTime)
                    inMemoryDoc = new XDocument(new XElement(OnNamespace + "Notebook", Sections.OrderByDescending(s => s.LastModifiedTime).Select(s => new XElement(OnNamespace + "Section", new XAttribute("ID", s.Id), new XAttribute("name", s.Name)))));
            }
            // Root exists only when sortBy matched one of the two branches above; the ID tells
            // OneNote which notebook the children belong to.
            if (inMemoryDoc.Root != null) inMemoryDoc.Root.SetAttributeValue("ID", Id);
            OnenoteApplication.UpdateHierarchy(inMemoryDoc.ToString());

            // Section groups are always ordered by name, whatever sortBy says.
            if (sortOrder == SortOrder.Ascending)
                inMemoryDoc = new XDocument(new XElement(OnNamespace + "Notebook", SectionGroups.OrderBy(s => s.Name).Select(s => new XElement(OnNamespace + "SectionGroup", new XAttribute("ID", s.Id), new XAttribute("name", s.Name)))));
            else
                inMemoryDoc = new XDocument(new XElement(OnNamespace + "Notebook", SectionGroups.OrderByDescending(s => s.Name).Select(s => new XElement(OnNamespace + "SectionGroup", new XAttribute("ID", s.Id), new XAttribute("name", s.Name)))));

            if (inMemoryDoc.Root != null) inMemoryDoc.Root.SetAttributeValue("ID", Id);
            OnenoteApplication.UpdateHierarchy(inMemoryDoc.ToString());

            // Without recursion only this notebook's direct children are reordered.
            if (!isRecursive)
                return;

            foreach (var sectionGroup in SectionGroups)
            {
                sectionGroup.SortSectionsAndSectionGroups(sortOrder, isRecursive, sortBy);
            }
            foreach (var section in Sections)
            {
                // Pages are sorted with true for the recursive flag, whatever value isRecursive
                // had.
                section.SortPages(sortOrder, true, sortBy);
            }
        }
    }
}
