using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.OneNote;

namespace WelveDex
{
    /// <inheritdoc />
    /// <summary>
    /// Represents a OneNote section group
    /// </summary>
    [DebuggerDisplay("Name: {" + nameof(Name) + "} Section Groups: {" + nameof(SectionGroups) + ".Count} Sections: {" + nameof(Sections) + ".Count}")]
    public class OnenoteSectionGroup : OnenoteNotebookOrSectionGroup
    {
        /// <summary>
        /// The OneNote notebook or section group that contains this section group
        /// </summary>
        public OnenoteNotebookOrSectionGroup Parent { get; set; }

        /// <summary>
        /// The section group's nickname
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// Indicates if the section group is the notebook recylce bin
        /// </summary>
        public bool IsRecycleBin { get; set; }

        /// <summary>
        /// Represents section groups contained in this section group
        /// </summary>
        public List<OnenoteSectionGroup> SectionGroups { get; set; }

        /// <summary>
        /// Represents sections contained in this section group
        /// </summary>
        public List<OnenoteSection> Sections { get; set; }

        /// <summary>
        /// Gets a count of the sections contained in this section group
        /// </summary>
        public int TotalSectionCount
        {
            get
            {
                // A recycle bin and everything under it counts as zero, so deleted sections never
                // add to a notebook's totals.
                if (IsRecycleBin) return 0;
                // Sections flagged as in the recycle bin are skipped even when they sit in a group
                // that is not the bin.
                var sectionCount = Sections.Count(s => !s.IsInRecycleBin);
                // Nested groups add their own totals, so a nested recycle bin adds nothing.
                sectionCount += SectionGroups.Sum(sectionGroup => sectionGroup.TotalSectionCount);
                return sectionCount;
            }
        }

        /// <summary>
        /// Gets a count of the pages in this section group
        /// </summary>
        public int TotalPageCount
        {
            get
            {
                if (IsRecycleBin) return 0;
                // Unlike TotalSectionCount, sections flagged IsInRecycleBin are not filtered here,
                // so their pages still count.
                return Sections.Sum(section => section.TotalPageCount) + SectionGroups.Sum(sectionGroup => sectionGroup.TotalPageCount);
            }
        }

        /// <summary>
        /// Instantiates a section group object with the specified XML element, namespace object and application object, all of which represent a single notebook.
        /// </summary>
        /// <param name="parent">The notebook or section group that contains this section group</param>
        /// <param name="sectionGroupXElement">The XML element containing the section group info</param>
        /// <param name="onNamespace">The OneNote namespace</param>
        /// <param name="onApp">The OneNote application object</param>
        public OnenoteSectionGroup(OnenoteNotebookOrSectionGroup parent, XElement sectionGroupXElement, XNamespace onNamespace, Application onApp)
        {
            _xElementRepresentation = sectionGroupXElement;
            Parent = parent;
            // A direct child of a notebook takes that notebook; deeper groups take the parent's
            // ParentNotebook, so the parent must already have it set.
            ParentNotebook = parent is OnenoteNotebook ? (OnenoteNotebook)parent : parent.ParentNotebook;
            Id = (string)sectionGroupXElement.Attribute("ID");
            Name = (string)sectionGroupXElement.Attribute("name");
            // Convert.ToDateTime returns DateTime.MinValue when the attribute is missing, and
            // throws if the text is not a date.
            LastModifiedTime = Convert.ToDateTime((string)sectionGroupXElement.Attribute("lastModifiedTime"));
            NickName = (string)sectionGroupXElement.Attribute("nickname");
            Path = (string)sectionGroupXElement.Attribute("path");
            // A missing boolean attribute is read as false rather than causing an error.
            IsCurrentlyViewed = (bool?)sectionGroupXElement.Attribute("isCurrentlyViewed") ?? false;
            IsRecycleBin = (bool?)sectionGroupXElement.Attribute("isRecycleBin") ?? false;
            ReadOnly = (bool?)sectionGroupXElement.Attribute("readOnly") ?? false;
            OnNamespace = onNamespace;
            OnenoteApplication = onApp;
            // Only direct children named Section in the OneNote namespace are taken; deeper
            // sections are read by the nested groups.
            Sections = sectionGroupXElement.Elements()
                .Where(sectionXElement => sectionXElement.Name == OnNamespace + "Section")
                .Select(sectionXElement => new OnenoteSection(this, sectionXElement, OnNamespace, OnenoteApplication))
                .ToList();
            // Each child group's constructor calls this method again, so the whole subtree is
            // built before this constructor returns.
            SectionGroups = BuildSectionGroupTree(sectionGroupXElement);
        }

        /// <summary>
        /// Recursively builds a SectionGroup object tree based on a higher order XML element
        /// </summary>
        /// <param name="notebookXElement">The XML element representing the section group or notebook from which to build to tree</param>
        /// <returns>The section groups directly contained in the element</returns>
        private List<OnenoteSectionGroup> BuildSectionGroupTree(XElement notebookXElement)
        {
            // This instance is the parent of each new group, which needs the OnNamespace and
            // OnenoteApplication set earlier in the constructor.
            return notebookXElement.Elements()
                .Where(sectionGroupXElement => sectionGroupXElement.Name == OnNamespace + "SectionGroup")
                .Select(sectionGroupXElement => new OnenoteSectionGroup(this, sectionGroupXElement, OnNamespace, OnenoteApplication))
                .ToList();
        }

        /// <summary>
        /// Sorts the sections in this section group
        /// </summary>
        /// <param name="sortOrder">The sort order (ascending or decending)</param>
        /// <param name="isRecursive">Indicates if the sort action should be repeated on lower order section group and section objects</param>
        /// <param name="sortBy">Indicates the sort field (name or last modified time)</param>
        public void SortSectionsAndSectionGroups(SortOrder sortOrder, bool isRecursive, SortBy sortBy)
        {
            XDocument sortedSectionAndSectionGroupTree;
            // Sort sections and build out sorted section elements
            if (sortOrder == SortOrder.Ascending)
            {
                // Only the ID and name of each section go into the document, so UpdateHierarchy
                // sees just the new order of the sections already present.
                sortedSectionAndSectionGroupTree = new XDocument
                (
                    new XElement
                    (
                        OnNamespace + "SectionGroup",
                        sortBy == SortBy.Name ?
                        Sections.OrderBy(s => s.Name)
                        .Select(s => new XElement(OnNamespace + "Section", new XAttribute("ID", s.Id), new XAttribute("name", s.Name))) :
                        Sections.OrderBy(s => s.LastModifiedTime)
                        .Select(s => new XElement(OnNamespace + "Section", new XAttribute("ID", s.Id), new XAttribute("name", s.Name)))
                    )
                );
            }
            else
            {
                sortedSectionAndSectionGroupTree = new XDocument
                (
                    new XElement
                    (
                        OnNamespace + "SectionGroup",
                        sortBy == SortBy.Name ?
                        Sections.OrderByDescending(s => s.Name)
                        .Select(s => new XElement(OnNamespace + "Section", new XAttribute("ID", s.Id), new XAttribute("name", s.Name))) :
                        Sections.OrderByDescending(s => s.LastModifiedTime).
                        Select(s => new XElement(OnNamespace + "Section", new XAttribute("ID", s.Id), new XAttribute("name", s.Name)))
                    )
                );
            }

            // Add the id of the section group as an attribute on the root element so the section group can be identified
            if (sortedSectionAndSectionGroupTree.Root != null)
            {
                // Without the ID on the root, UpdateHierarchy cannot tell which section group in
                // the OneNote hierarchy this sorted list belongs to.
                sortedSectionAndSectionGroupTree.Root.SetAttributeValue("ID", this.Id);
            }

            // Sort in the real OneNote tree via this section group's (self) ID
            OnenoteApplication.UpdateHierarchy(sortedSectionAndSectionGroupTree.ToString());

            // Execute a recursive sort
            if (isRecursive)
            {
                // Children sort after this level is written, and each nested group sends its own
                // UpdateHierarchy call, so one sort can make many calls to OneNote.
                foreach (var sectionGroup in SectionGroups)
                {
                    sectionGroup.SortSectionsAndSectionGroups(sortOrder, true, sortBy);
                }
                // Passing true here makes each section sort its pages too, in the same order and
                // by the same field.
                foreach (var section in Sections)
                {
                    section.SortPages(sortOrder, true, sortBy);
                }
            }
        }
    }
}
