using System;
using System.Linq;
using System.Xml.Linq;

namespace WelveDex
{
    /// <summary>
    /// Manages an OE 
    /// SchemeL http://msdn.microsoft.com/en-us/library/office/jj891369.aspx
    /// </summary>
    public class OnenoteOutlineElement
    {
        /// <summary>
        /// Instantinates a new OnenoteOutlineElement
        /// </summary>
        /// <param name="oe">The source XML for the item</param>
        /// <param name="ns">XML namespace</param>
        public OnenoteOutlineElement(XElement oe, XNamespace ns)
        {
            // Joins the text of the descendant nodes that no nested OE holds and drops the markup.
            // The remaining properties keep their defaults (null, DateTime.MinValue).
            Text = string.Concat(oe.DescendantNodes().OfType<XText>().Where(t => t.Ancestors(ns + "OE").First() == oe).Select(t => t.Value));
        }

        /// <summary>
        /// Gets or sets Text in this element.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the ID of this element (not the one in the parent OEChildren)
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the creation time of this element
        /// </summary>
        public DateTime CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the last modified time
        /// </summary>
        public DateTime LastModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets the alignment
        /// </summary>
        public string Alignment { get; set; }

        /// <summary>
        /// Gets or sets the actual OneNote XML
        /// </summary>
        public string OnenoteText { get; set; }
    }
}
