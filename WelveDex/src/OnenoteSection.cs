using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.OneNote;
using Application = Microsoft.Office.Interop.OneNote.Application;

namespace WelveDex
{
    [DebuggerDisplay("Name: {Name} Pages: {Pages.Count}")]
    public class OnenoteSection : OnenoteBaseType
    {
        /// <summary>
        /// Instantinates a OnenoteSection
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="sectionXElement">The source <paramref name="sectionXElement"/> including XDocument parameters, pages and ExtendedProperties as XElements</param>
        /// <param name="onNamespace"></param>
        /// <param name="onApp"></param>
        public OnenoteSection(OnenoteNotebookOrSectionGroup parent, XElement sectionXElement, XNamespace onNamespace, Application onApp)
        {
            _xElementRepresentation = sectionXElement;

            OnenoteApplication = onApp;

            Parent = parent;
            // ParentNotebook must already be set on parent.
            ParentNotebook = parent.ParentNotebook;

            // read XML attributes
            Name = (string)sectionXElement.Attribute("name");
            Id = (string)sectionXElement.Attribute("ID");
            OnNamespace = onNamespace;
            Path = (string)sectionXElement.Attribute("path");
            Color = (string)sectionXElement.Attribute("color");
            IsCurrentlyViewed = (bool?)sectionXElement.Attribute("isCurrentlyViewed") ?? false;
            IsReadOnly = (bool?)sectionXElement.Attribute("readOnly") ?? false;
            IsEncrypted = (bool?)sectionXElement.Attribute("encypted") ?? false; // this is not a typo (onenote is spelled wrong: "encypted")
            IsLocked = (bool?)sectionXElement.Attribute("locked") ?? false;
            IsInRecycleBin = (bool?)sectionXElement.Attribute("isInRecycleBin") ?? false;
            IsDeletedPages = (bool?)sectionXElement.Attribute("isDeletedPages") ?? false;
            // A missing attribute yields DateTime.MinValue; the text is parsed with the current
            // culture.
            LastModifiedTime = Convert.ToDateTime((string)sectionXElement.Attribute("lastModifiedTime"));

            // process pages
            var allPages =
                sectionXElement.Elements(onNamespace + "Page").Select(pageXElement =>
                                                                      new OnenotePage(this, pageXElement, onNamespace, onApp)).
                    ToList();
            // Page constructors get this section while Pages is still unset.
            Pages = ProcessPages(allPages, 1);

            // Recycle-bin and deleted-pages sections are built but kept out of the notebook's
            // AllSections.
            if (!IsInRecycleBin && !IsDeletedPages)
            {
                ParentNotebook.AllSections.Add(this);
            }
        }

        /// <summary>
        /// Turns a flat run of levels into a tree. Levels 1,2,3,2,1 give two top pages; the first
        /// holds two level-2 pages, and the 3 sits under the first of those.
        /// </summary>
        private List<OnenotePage> ProcessPages(List<OnenotePage> pages, int startLevel = 1)
        {
            // After this, consecutive levels rise by at most one, so a deeper page always sits
            // right under its parent.
            InsertDummyPagesForSkippedLevels(pages);

            var results = new List<OnenotePage>();

            var array = pages.ToArray();

            for (int i = 0; i < array.Length; i++)
            {
                var item = array[i];

                if (item.PageLevel == startLevel)
                {
                    results.Add(item);
                }
                else if (item.PageLevel > startLevel)
                {
                    var subPages = new List<OnenotePage>();
                    // The parent is the page just before the first deeper one. The run must
                    // therefore begin at startLevel.
                    var parentItemIndex = i - 1;

                    // Pages at the same level as item join the same run, so they become siblings
                    // under that one parent.
                    while (i < array.Length && !(array[i].PageLevel < item.PageLevel))
                    {
                        subPages.Add(array[i]);
                        i++;
                    }

                    // Steps back so the outer i++ lands on the page that ended the run.
                    i--;
                    array[parentItemIndex].Pages = ProcessPages(subPages, item.PageLevel);
                }
                else if (item.PageLevel < startLevel)
                {
                    break;
                }
            }

            return results;
        }

        /// <summary>
        /// (hack)
        /// Insert dummy pages between pages. When a subpage wants to be inserted when the parent page doesn't exist,
        /// insert a hidden dummy pages so skipping levels isn't happening.
        /// </summary>
        /// <param name="pages"></param>
        private void InsertDummyPagesForSkippedLevels(List<OnenotePage> pages)
        {
            // A gap wider than one level is filled one level per pass. The inserted dummy becomes
            // pages[i-1] on the next pass, so levels 1,4 become 1,2,3,4.
            for (int i = 1; i < pages.Count; i++)
            {
                if (pages[i].PageLevel > pages[i - 1].PageLevel + 1)
                {
                    // The dummy is a copy of the previous page. Its null Id keeps it out of the
                    // XML written back by UpdateOneNoteHierarchy.
                    var dummyPage = new OnenotePage(pages[i - 1])
                        {
                            Id = null,
                            Name = "[DummyPage]",
                            PageLevel = pages[i - 1].PageLevel + 1,
                            IsDummyPage = true,
                        };

                    pages.Insert(i, dummyPage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Parent of this Section (section can be in a section group too)
        /// </summary>
        public OnenoteBaseType Parent { get; set; }

        /// <summary>
        /// Gets or sets the ParentNotebook object
        /// </summary>
        public OnenoteNotebook ParentNotebook { get; set; }

        /// <summary>
        /// Gets or sets the path of a section
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the hexadecimal value of the color
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets if section is readonly.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets if section is encypted.
        /// </summary>
        public bool IsEncrypted { get; set; }

        /// <summary>
        /// Gets or sets if this section is locked.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Gets or sets if this section holds deleted pages.
        /// </summary>
        public bool IsDeletedPages { get; set; }

        /// <summary>
        /// Return true if the section is in the Recycle Bin.
        /// </summary>
        public bool IsInRecycleBin { get; set; }

        /// <summary>
        /// Gets or sets list of pages
        /// </summary>
        public List<OnenotePage> Pages { get; private set; }

        public int TotalPageCount
        {
            get
            {
                // Top-level pages plus every page nested under them.
                return Pages.Count + Pages.Sum(page => page.RecursiveSubPageCount);
            }
        }

        /// <summary>
        /// The current page.
        /// </summary>
        public OnenotePage CurrentPage
        {
            get
            {
                var allPages = new List<OnenotePage>();

                foreach (var onenotePage in Pages)
                    allPages = AddPageWithSubPagesToFlatPageList(allPages, onenotePage);

                // Depth-first order: the first page flagged as viewed wins; null if none is.
                return allPages.Find(p => p.IsCurrentlyViewed);
            }
        }

        /// <summary>
        /// Sorts the Pages structure and writes the new order to OneNote.
        /// </summary>
        /// <param name="sortOrder"></param>
        /// <param name="isRecursive"></param>
        /// <param name="sortBy"></param>
        public void SortPages(SortOrder sortOrder = SortOrder.Ascending, bool isRecursive = false, SortBy sortBy = SortBy.Name)
        {
            // Pages is replaced with new OnenotePage instances, so pages held from the old list
            // are no longer in it.
            Pages = SortPageList(Pages, sortOrder, isRecursive, sortBy);
            UpdateOneNoteHierarchy(Pages);
        }

        private void UpdateOneNoteHierarchy(List<OnenotePage> pages)
        {
            var allPages = new List<OnenotePage>();

            foreach (var onenotePage in pages)
                allPages = AddPageWithSubPagesToFlatPageList(allPages, onenotePage);

            // Pre-order flattening lists pages in display order; pageLevel carries the nesting.
            // Dummy pages, with no Id, are left out.
            var doc = new XDocument(
                new XElement(
                    OnNamespace + "Section",
                    allPages.Where(p => !String.IsNullOrEmpty(p.Id)).Select(p =>
                        new XElement(OnNamespace + "Page",
                        new XAttribute("ID", p.Id),
                        new XAttribute("name", p.Name),
                        new XAttribute("pageLevel", p.PageLevel))
                )));

            // The root ID tells OneNote which section the page order belongs to.
            if (doc.Root != null) doc.Root.SetAttributeValue("ID", Id);

            OnenoteApplication.UpdateHierarchy(doc.ToString());
        }

        /// <summary>
        /// Sorts a list of OnenotePage by name or last modified time
        /// </summary>
        /// <param name="pages">List of OnenotePage</param>
        /// <param name="sortOrder">Ascending or descending</param>
        /// <param name="isRecursive">Recursively sort pages too</param>
        /// <param name="sortBy">Sort by name or last modified time</param>
        /// <returns>Sorted list of OnenotePage</returns>
        private static List<OnenotePage> SortPageList(IEnumerable<OnenotePage> pages, SortOrder sortOrder, bool isRecursive, SortBy sortBy)
        {
            var sortedPages = new List<OnenotePage>();

            if (sortOrder == SortOrder.Ascending)
            {
                // OrderBy is stable, so equal keys keep their earlier relative order. Names use
                // the default culture-sensitive string comparison.
                if (sortBy == SortBy.Name)
                    sortedPages = pages.OrderBy(p => p.Name).Select(p => new OnenotePage(p)).ToList();
                else if (sortBy == SortBy.LastModifiedTime)
                    sortedPages = pages.OrderBy(p => p.LastModifiedTime).Select(p => new OnenotePage(p)).ToList();
            }
            else
            {
                if (sortBy == SortBy.Name)
                    sortedPages = pages.OrderByDescending(p => p.Name).Select(p => new OnenotePage(p)).ToList();
                else if (sortBy == SortBy.LastModifiedTime)
                    sortedPages = pages.OrderByDescending(p => p.LastModifiedTime).Select(p => new OnenotePage(p)).ToList();
            }

            // Without this, only the top level is reordered.
            if (isRecursive)
            {
                foreach (var page in sortedPages)
                {
                    page.Pages = SortPageList(page.Pages, sortOrder, true, sortBy);
                }
            }

            return sortedPages;
        }

        /// <summary>
        /// Recursively add a page
        /// </summary>
        /// <param name="pages"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        private List<OnenotePage> AddPageWithSubPagesToFlatPageList(List<OnenotePage> pages, OnenotePage page)
        {
            pages.Add(page);

            foreach (OnenotePage p in page.Pages)
            {
                pages = AddPageWithSubPagesToFlatPageList(pages, p);
            }

            return pages;
        }
    }
}
