/*
 * Models a OneNote hierarchy as objects built from hierarchy XML elements, and sends changes back
 * through the interop Application. OnenotePage reads its attributes from a page XElement and keeps
 * its child pages in a nested list. It can fetch its content to fill Title and Outlines, add a
 * text outline or a title, and reorder its subpages. A reorder copies the child pages, sorts them,
 * then flattens the parent section's page tree and sends it to UpdateHierarchy as Page elements
 * carrying ID, name and pageLevel.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Interop.OneNote;
using Path = System.IO.Path;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;

namespace WelveDex
{
    [DebuggerDisplay("Name = {Name}")]
    public class OnenoteBaseType
    {
        /// <summary>
        /// Public handle on the element this object was read from; the copy constructor shares the
        /// same reference rather than cloning it.
        /// </summary>
        public XElement _xElementRepresentation;

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private DateTime _lastModifiedTime;

        public DateTime LastModifiedTime
        {
            get { return _lastModifiedTime; }
            set { _lastModifiedTime = value; }
        }

        private Boolean _isCurrentlyViewed;

        public Boolean IsCurrentlyViewed
        {
            get { return _isCurrentlyViewed; }
            set { _isCurrentlyViewed = value; }
        }

        /// <summary>
        /// Prefix for every element name this code queries or builds, so it must be set before any
        /// content or hierarchy call.
        /// </summary>
        private XNamespace _OnNamespace;

        public XNamespace OnNamespace
        {
            get { return _OnNamespace; }
            set { _OnNamespace = value; }
        }

        /// <summary>
        /// Interop instance that all page reads and page or hierarchy writes go through.
        /// </summary>
        private Application _onenoteApplication;

        public Application OnenoteApplication
        {
            get { return _onenoteApplication; }
            set { _onenoteApplication = value; }
        }
    }

    [DebuggerDisplay("Name: {Name} PageLevel: {PageLevel} IsCurrentlyViewed: {IsCurrentlyViewed} Pages: {Pages.Count} SubPageNames: {SubPageNames}")]
    public class OnenotePage : OnenoteBaseType
    {
        /// <summary>
        /// Filled by ProcessPageContent through the out parameter of GetPageContent and then
        /// parsed.
        /// </summary>
        private String _pageContentXml;

        private OnenoteSection _parentSection;

        public OnenoteSection ParentSection
        {
            get { return _parentSection; }
            set { _parentSection = value; }
        }

        private DateTime _DateTime;

        public DateTime DateTime
        {
            get { return _DateTime; }
            set { _DateTime = value; }
        }

        private Boolean _isSubPage;

        public Boolean IsSubPage
        {
            get { return _isSubPage; }
            set { _isSubPage = value; }
        }

        /// <summary>
        /// -1 when the pageLevel attribute is absent; any value above 1 makes the constructor mark
        /// the page as a subpage.
        /// </summary>
        private int _pageLevel;

        public int PageLevel
        {
            get { return _pageLevel; }
            set { _pageLevel = value; }
        }

        private String _language;

        public String Language
        {
            get { return _language; }
            set { _language = value; }
        }

        private Boolean _isDummyPage;

        public Boolean IsDummyPage
        {
            get { return _isDummyPage; }
            set { _isDummyPage = value; }
        }

        private String _title;

        public String Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Pages nested under this one, starting empty; a copy made with the copy constructor
        /// shares this same list object.
        /// </summary>
        private List<OnenotePage> _pages;

        public List<OnenotePage> Pages
        {
            get { return _pages; }
            set { _pages = value; }
        }

        private List<OnenoteOutline> _outlines;

        public List<OnenoteOutline> Outlines
        {
            get { return _outlines; }
            set { _outlines = value; }
        }

        /// <summary>
        /// Joins the direct children's names with single spaces and trims the ends, so children "A"
        /// and "B" give "A B" and no children give an empty string.
        /// </summary>
        public string SubPageNames
        {
            get
            {
                 var str = string.Empty;
                 foreach (var onenotePage in Pages)
                     str = str + onenotePage.Name + " ";
                 return str.Trim();
            }
        }

        /// <summary>
        /// Counts all descendants but not the page itself: two children, one of which has three
        /// children of its own, give 2 + 3 + 0 = 5.
        /// </summary>
        public int	RecursiveSubPageCount 
		{ 
            get { return this.Pages.Count + this.Pages.Sum(page => page.RecursiveSubPageCount); } 
		}


        #region Constructor

        // Constructor.
        public OnenotePage(OnenoteSection parent, XElement pageXElement, XNamespace onNamespace, Application onApp)
        {
            // Missing string attributes come back as null through the explicit XAttribute casts.
            this._xElementRepresentation = pageXElement;
            this.ParentSection = parent;
            this.OnNamespace = onNamespace;
            this.OnenoteApplication = onApp;
            this.Name = (string)pageXElement.Attribute("name");
            this.Id = (string)pageXElement.Attribute("ID");
            this.Language = (string)pageXElement.Attribute("lang");

            // Nullable casts let absent attributes fall back to false or -1 instead of throwing.
            IsCurrentlyViewed = (Boolean?)pageXElement.Attribute("isCurrentlyViewed") ?? false;
            IsSubPage = (Boolean?)pageXElement.Attribute("isSubPage") ?? false;
            PageLevel = (int?)pageXElement.Attribute("pageLevel") ?? -1;

            // Convert.ToDateTime returns DateTime.MinValue for a null string, so a page without
            // lastModifiedTime gets that value; other text is parsed with the current culture.
            LastModifiedTime = Convert.ToDateTime((string)pageXElement.Attribute("lastModifiedTime"));

            this.Pages = new List<OnenotePage>();

            // A pageLevel of 2 or more forces IsSubPage on even when the isSubPage attribute is
            // absent or false.
            if (PageLevel > 1)
            {
                IsSubPage = true;
            }
        }

        // Copy Constructor.
        public OnenotePage(OnenotePage page)
        {
            // The copy is shallow: the element, parent and Pages list are shared, while Title,
            // Outlines, DateTime, IsDummyPage and the content XML are not carried over.
            this._xElementRepresentation = page._xElementRepresentation;
            this.ParentSection = page.ParentSection;
            this.OnNamespace = page.OnNamespace;
            this.OnenoteApplication = page.OnenoteApplication;
            this.Name = page.Name;
            this.Id = page.Id;
            this.Language = page.Language;
            this.IsCurrentlyViewed = page.IsCurrentlyViewed;
            this.IsSubPage = page.IsSubPage;
            this.PageLevel = page.PageLevel;
            this.LastModifiedTime = page.LastModifiedTime;
            this.Pages = page.Pages;
        }
        #endregion

        public void ProcessPageContent()
        {
            // XDocument.Parse throws if the returned text is not well-formed XML.
            OnenoteApplication.GetPageContent(Id, out _pageContentXml);
            var pageContent = XDocument.Parse(_pageContentXml);

            // A page without a Title element, such as a new untitled one, leaves Title null.
            Title = pageContent.Descendants(OnNamespace + "Title").FirstOrDefault()?.Value;
            // Each Outline element becomes an OnenoteOutline, in document order.
            Outlines = pageContent.Descendants(OnNamespace + "Outline")
                    .Select(outline => new OnenoteOutline(outline, OnNamespace))
                    .ToList();
        }

        public void CreateTextNote(string noteText)
        {
            // Builds a minimal Page holding one outline with one text element; CDATA keeps any
            // markup in noteText from being parsed as XML.
            var newNoteContent = new XDocument(
                new XElement(OnNamespace + "Page",
                    new XElement(OnNamespace + "Outline",
                        new XElement(OnNamespace + "OEChildren",
                            new XElement(OnNamespace + "OE",
                                new XElement(OnNamespace + "T",
                                    new XCData(noteText))))))        
            );

            // The ID attribute tells UpdatePageContent which existing page receives the new
            // outline.
            if (newNoteContent.Root != null) newNoteContent.Root.SetAttributeValue("ID", Id);
            OnenoteApplication.UpdatePageContent(newNoteContent.ToString(), DateTime.MinValue);
        }

        public void CreateTitle(string title)
        {
            // Same minimal page shape as CreateTextNote, but the text goes into the page Title.
            var newNoteContent = new XDocument(
                new XElement(OnNamespace + "Page",
                    new XElement(OnNamespace + "Title",
                        new XElement(OnNamespace + "OE",
                            new XElement(OnNamespace + "T",
                                new XCData(title))))));

            if (newNoteContent.Root != null) newNoteContent.Root.SetAttributeValue("ID", Id);
            OnenoteApplication.UpdatePageContent(newNoteContent.ToString(), DateTime.MinValue);    
        }

        public void SortPages(SortOrder sortOrder, Boolean isRecursive, SortBy sortBy)
        {
            // Only this page's children are sorted, and they are replaced by new copies in a new
            // list.
            Pages = SortPageList(Pages, sortOrder, isRecursive, sortBy);

            var pages = new List<OnenotePage>();
            // The flattening reads ParentSection.Pages, so the new order reaches the XML only
            // through this object's Pages being reachable from that tree.
            foreach(var page in ParentSection.Pages)
                pages = AddPageWithSubPagesToFlatPageList(pages, page);

            // Page elements follow the flattened order, and pageLevel carries the nesting; pages
            // with a null or empty Id are left out.
            var newHierarchyContent = new XDocument(
                new XElement(OnNamespace + "Section",
                    from p in pages
                    where !String.IsNullOrEmpty(p.Id)
                    select
                    new XElement(OnNamespace + "Page",
                        new XAttribute("ID", p.Id),
                        new XAttribute("name", p.Name),
                        new XAttribute("pageLevel", p.PageLevel)))
            );

            // The section ID tells UpdateHierarchy which section's page order to rewrite.
            if (newHierarchyContent.Root != null) newHierarchyContent.Root.SetAttributeValue("ID", ParentSection.Id);
            OnenoteApplication.UpdateHierarchy(newHierarchyContent.ToString());

        }

        /// <summary>
        /// Each branch copies the pages after ordering them, so the input list itself is not
        /// reordered. OrderBy is stable, so equal keys keep their input order: names "b", "a", "c"
        /// ascending give "a", "b", "c".
        /// </summary>
        private static List<OnenotePage> SortPageList(IEnumerable<OnenotePage> pages, SortOrder sortOrder, Boolean isRecursive, SortBy sortBy)
        {
            var result = new List<OnenotePage>();
            switch(sortOrder)
            {
                case SortOrder.Ascending:
                    switch (sortBy)
                    {
                        case SortBy.Name:
                            result = pages.OrderBy(p => p.Name).Select(p => new OnenotePage(p)).ToList();
                            break;
                        case SortBy.LastModifiedTime:
                            result = pages.OrderBy(p => p.LastModifiedTime).Select(p => new OnenotePage(p)).ToList();
                            break;
                    }
                    break;
                case SortOrder.Descending:
                    switch (sortBy)
                    {
                        case SortBy.Name:
                            result = pages.OrderByDescending(p => p.Name).Select(p => new OnenotePage(p)).ToList();
                            break;
                        case SortBy.LastModifiedTime:
                            result = pages.OrderByDescending(p => p.LastModifiedTime).Select(p => new OnenotePage(p)).ToList();
                            break;
                    }
                    break;
            }

            // Each copy's shared Pages list is swapped for a newly sorted list of copies, down the
            // whole tree.
            if (isRecursive)
            {
                foreach(var page in result)
                {
                    page.Pages = SortPageList(page.Pages, sortOrder, true, sortBy);
                }
            }
            return result;
        }

        /// <summary>
        /// Appends the page, then its descendants depth-first into the same list: A with children B
        /// (which has C) and D gives A, B, C, D.
        /// </summary>
        private List<OnenotePage> AddPageWithSubPagesToFlatPageList(List<OnenotePage> pages, OnenotePage page)
        {
            pages.Add(page);
            foreach(var p in page.Pages)
            {
                pages = AddPageWithSubPagesToFlatPageList(pages, p);
            }
            return pages;
        }
    }

    /// <summary>
    /// Adds a path, a read-only flag and a parent notebook reference to the shared base fields.
    /// </summary>
    public class OnenoteNotebookOrSectionGroup : OnenoteBaseType
    {
        private string _path;

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        private Boolean _readOnly;

        public Boolean ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        private OnenoteNotebook _parentNotebook;

        public OnenoteNotebook ParentNotebook
        {
            get { return _parentNotebook; }
            set { _parentNotebook = value; }
        }

    }
}
