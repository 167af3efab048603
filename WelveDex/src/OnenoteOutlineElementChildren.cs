/*
 * Gathers every OE element nested at any depth under a given element into a list of
 * OnenoteOutlineElement objects, using the caller's namespace.
 */
using Microsoft.Office.Interop.OneNote;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WelveDex;

namespace WelveDex
{
  public class OnenoteOutlineElementChildren
  {
    List<OnenoteOutlineElement> oeChildren;
    public List<OnenoteOutlineElement> OutlineElements
    {
      get { return oeChildren; }
      set { oeChildren = value; }
    }
    public OnenoteOutlineElementChildren(XElement oeChild, XNamespace ns)
    {
      // Descendants flattens nested OE elements into this single list.
      OutlineElements = oeChild.Descendants(ns + "OE")
        .Select(oe => new OnenoteOutlineElement(oe, ns))
        .ToList();
    }
  }
}
