/*
 * Loads OneNote's page-level hierarchy as XML through one shared interop application and turns
 * every Notebook element into an OnenoteNotebook. Each notebook receives this hierarchy, the XML
 * namespace and the application. The current notebook, section and page are found by chaining
 * lookups, each step depending on the previous one.
 */
using Microsoft.Office.Interop.OneNote;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace WelveDex
{
  public class OnenoteHierarchy
  {
    /// <summary>
    /// Static, so every OnenoteHierarchy instance shares one OneNote application object.
    /// </summary>
    private static readonly Microsoft.Office.Interop.OneNote.Application OneNoteApp = new Microsoft.Office.Interop.OneNote.ApplicationClass();
    List<OnenoteNotebook> notebooks;

    public List<OnenoteNotebook> Notebooks
    {
      get { return notebooks; }
      private set { notebooks = value; }
    }

    public OnenoteNotebook CurrentNotebook
    {
      get
      {
        // Find returns the first notebook flagged as viewed, or null if none is, which the section
        // and page properties then rely on.
        return Notebooks.Find(notebook => notebook.IsCurrentlyViewed);
      }
    }

    public OnenoteSection CurrentSection
    {
      get
      {
        return CurrentNotebook.CurrentSection;
      }
    }

    public OnenotePage CurrentPage
    {
      get
      {
        return CurrentSection.CurrentPage;
      }
    }

    public OnenoteHierarchy()
    {
      string xml;
      // An empty start ID asks for the whole hierarchy, and hsPages includes notebooks, sections
      // and pages.
      OneNoteApp.GetHierarchy(String.Empty, HierarchyScope.hsPages, out xml);

      BuildOnenoteObjectHierarchy(xml);
    }

    void BuildOnenoteObjectHierarchy(string onenoteHierarchyXml)
    {
      XDocument hierarchyDocument = XDocument.Parse(onenoteHierarchyXml);

      var onNamespace = GetNamespace(onenoteHierarchyXml);

      Notebooks = hierarchyDocument
        .Descendants(onNamespace + "Notebook")
        .Select(notebookXElement => new OnenoteNotebook(
          this, notebookXElement, onNamespace, OneNoteApp))
        .ToList();
    }

    /// <summary>
    /// The root element's namespace is prefixed to names such as "Notebook" so the lookups match
    /// OneNote's namespaced elements.
    /// </summary>
    static XNamespace GetNamespace(string hierarchyXml)
    {
      XNamespace result = null;
      XDocument oneDoc = XDocument.Parse(hierarchyXml);
      if (oneDoc.Root != null)
        result = oneDoc.Root.Name.Namespace;
      return result;
    }
  }
  public enum SortBy { Name, LastModifiedTime };
}
