using System;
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
            // Value joins the text of all descendant nodes and drops the markup. The remaining
            // properties keep their defaults (null, DateTime.MinValue).
            Text = oe.Value;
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
