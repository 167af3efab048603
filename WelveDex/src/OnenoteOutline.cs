using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace WelveDex
{
    public class OnenoteOutline
    {
        public string Id { get; set; }
        public string Author { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedTime { get; set; }
        public List<OnenoteOutlineElementChildren> OutlineElementChildren { get; set; } 

        public OnenoteOutline(XElement el, XNamespace ns)
        {
            // Collects the outline's own OEChildren; each lists the elements nested in it. The other
            // properties are not filled here.
            OutlineElementChildren = el.Elements(ns + "OEChildren").Select(oeChild => new OnenoteOutlineElementChildren(oeChild, ns)).ToList();
        }
    }
}
