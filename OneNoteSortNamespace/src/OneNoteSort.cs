/*
 * Shows the OneNote notebooks, section groups, sections and pages in a tree and sorts the children
 * of the selected item through the model object stored in each node's Tag. BuildTree loads a fresh
 * hierarchy, adds nodes recursively and reselects the node whose FullPath matches
 * _selectedNodeFullPath, which selection and the Sort button record before a rebuild.
 * UpdateUiLabels turns the selected item and the recursive option into a summary text and enables
 * the Sort button only when that text is not empty. Sorting, refreshing and navigation all act on
 * treeView.SelectedNode, and a confirmed sort always ends with a full rebuild.
 */
#region

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelveDex;
using Microsoft.Office.Interop.OneNote;
using SortOrder = System.Data.SqlClient.SortOrder;

#endregion

namespace OneNoteSortNamespace {
    public partial class OneNoteSort : Form {
        private bool _sortByLastModified = false;
        /// <summary>
        /// TreeNode.FullPath of the last selected item, the node texts from the root joined by the
        /// tree's PathSeparator, e.g. notebook "Work" and section "Ideas" give "Work\Ideas" with
        /// the default separator. If two siblings share a name, the one built last is reselected
        /// because each match reassigns SelectedNode.
        /// </summary>
        private string _selectedNodeFullPath;

        public OneNoteSort() {
            // Must run before BuildTree, which reads and changes the controls created here; the
            // title set next replaces the designer's placeholder.
            InitializeComponent();
            Text = "Sort OneNote 2010 Sections and Pages - BETA";
            BuildTree();
        }

        /// <summary>
        /// Sealing the override means the assignment to Text in the constructor cannot dispatch to
        /// an override in a derived class.
        /// </summary>
        public sealed override string Text {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Recreates every node from a new OnenoteHierarchy, so the tree shows the application's
        /// current state. Sort and navigation stay disabled until a node is reselected and
        /// UpdateUiLabels enables them again.
        /// </summary>
        private void BuildTree() {
            // Image indexes are positional: 0 and 1 for notebooks and section groups, 2 for
            // sections, 3 to 5 for pages by level. Reordering these Adds changes every node's
            // icon. The list is loaded on the first build and kept by later rebuilds.
            if (treeView.ImageList == null) {
                treeView.ImageList = new ImageList();
                treeView.ImageList.Images.Add(Image.FromFile("locker.ico"));
                treeView.ImageList.Images.Add(Image.FromFile("locker.ico"));
                treeView.ImageList.Images.Add(Image.FromFile("redsection.ico"));
                treeView.ImageList.Images.Add(Image.FromFile("greenpage.ico"));
                treeView.ImageList.Images.Add(Image.FromFile("greenpage2.ico"));
                treeView.ImageList.Images.Add(Image.FromFile("greenpage3.ico"));
                treeView.ImageList.Images.Add(Image.FromFile("Mira-Notes.ico"));
            }

            sortButton.Enabled = false;
            navigateToButton.Enabled = false;
            sortSummaryLabel.Text = string.Empty;

            // Under Mono, clearing a tree whose selected node is a notebook selects the next one and
            // stores its path; the path is kept across the clear so the rebuild reselects the item.
            var selectedNodeFullPath = _selectedNodeFullPath;
            treeView.Nodes.Clear();
            _selectedNodeFullPath = selectedNodeFullPath;
            OnenoteHierarchy hierarchy = null;
            // If the hierarchy cannot be read, the process ends with exit code -1;
            // Environment.Exit does not return, so the loop below never runs on a null hierarchy.
            try {
                hierarchy = new OnenoteHierarchy();
            }
            catch (Exception exception) {
                MessageBox.Show(exception.Message + "\n\nThis application will now abort!", @"SortPages Error - ABORTING", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                System.Windows.Forms.Application.Exit();
                Environment.Exit(-1);
            }

            // Each node's Tag keeps its model object; sorting, navigation and UpdateUiLabels cast
            // Tag back to decide what the node is.
            foreach (OnenoteNotebook notebook in hierarchy.Notebooks) {
                var notebookNode = treeView.Nodes.Add(notebook.NickName);
                notebookNode.ForeColor = Color.DarkBlue;
                notebookNode.Tag = notebook;
                notebookNode.ImageIndex = 0;
                notebookNode.SelectedImageIndex = 0;
                notebookNode.ToolTipText = notebook.NickName + @" - " + notebook.SectionGroups.Count(sg => !sg.IsRecycleBin) + @" section groups - " + notebook.TotalSectionCount + @" sections - " + notebook.TotalPageCount + @" pages";
                notebookNode.ToolTipText = notebook.LastModifiedTime.ToString();
                if (notebookNode.FullPath == _selectedNodeFullPath)
                    treeView.SelectedNode = notebookNode;

                // Sections directly under the notebook are added before its section groups, so
                // they come first among its children.
                foreach (OnenoteSection section in notebook.Sections) {
                    AddSectionNode(notebookNode, section);
                }

                foreach (OnenoteSectionGroup sectionGroup in notebook.SectionGroups) {
                    // Recycle-bin groups get no node, so they cannot be selected or sorted from
                    // this tree.
                    if (sectionGroup.IsRecycleBin)
                        continue;

                    var sectionGroupNode = notebookNode.Nodes.Add(sectionGroup.Name);
                    sectionGroupNode.Tag = sectionGroup;
                    sectionGroupNode.ForeColor = Color.Navy;
                    sectionGroupNode.ImageIndex = 1;
                    sectionGroupNode.SelectedImageIndex = 1;
                    sectionGroupNode.ToolTipText = sectionGroup.Name + @" - " + sectionGroup.TotalSectionCount + @" sections - " + sectionGroup.TotalPageCount + @" pages";
                    sectionGroupNode.ToolTipText = sectionGroup.LastModifiedTime.ToString();
                    if (sectionGroupNode.FullPath == _selectedNodeFullPath)
                        treeView.SelectedNode = sectionGroupNode;

                    AddSectionGroupToTree(sectionGroup, sectionGroupNode);
                }
            }

            // If the item was renamed or removed, no rebuilt node matches the stored path and
            // nothing is selected.
            if (treeView.SelectedNode != null) {
                UpdateUiLabels();

                // The restored node is expanded one level, or fully when recursive sorting is on,
                // so the reordered children are visible.
                if (recursiveCheckbox.Checked)
                    treeView.SelectedNode.ExpandAll();
                else
                    treeView.SelectedNode.Expand();
                treeView.Focus();
            }
        }

        /// <summary>
        /// Adds a section node and, under it, one node per top-level page in the section's order,
        /// each followed by its subpages through AddSubPageNodes.
        /// </summary>
        private void AddSectionNode(TreeNode parentNode, OnenoteSection section) {
            var sectionNode = new TreeNode(section.Name) {Tag = section, ForeColor = Color.DarkRed, ImageIndex = 2, SelectedImageIndex = 2, ToolTipText = section.LastModifiedTime.ToString()};
            // The node is attached before its FullPath is compared, because TreeNode.FullPath
            // throws for a node that is not yet in a TreeView.
            parentNode.Nodes.Add(sectionNode);
            if (sectionNode.FullPath == _selectedNodeFullPath)
                treeView.SelectedNode = sectionNode;

            foreach (OnenotePage page in section.Pages) {
                var pageNode = sectionNode.Nodes.Add(page.Name);
                pageNode.Tag = page;
                pageNode.ForeColor = Color.Teal;
                pageNode.ImageIndex = 3;
                pageNode.SelectedImageIndex = 3;
                pageNode.ToolTipText = page.Name + @" - " + page.RecursiveSubPageCount + @" subpages";
                pageNode.ToolTipText = page.LastModifiedTime.ToString();
                if (pageNode.FullPath == _selectedNodeFullPath)
                    treeView.SelectedNode = pageNode;

                AddSubPageNodes(pageNode, page);
            }
        }

        /// <summary>
        /// Recurses depth-first through the subpages. The icon index is the page level plus 2, e.g.
        /// PageLevel 2 picks image 4 and PageLevel 3 picks image 5, while top-level pages get image
        /// 3 in AddSectionNode.
        /// </summary>
        private void AddSubPageNodes(TreeNode pageNode, OnenotePage page) {
            foreach (OnenotePage subPage in page.Pages) {
                var subPageNode = new TreeNode(subPage.Name);
                subPageNode.Tag = subPage;
                subPageNode.ForeColor = Color.Green;
                subPageNode.ImageIndex = subPage.PageLevel + 2;
                subPageNode.SelectedImageIndex = subPage.PageLevel + 2;

                subPageNode.ToolTipText = subPage.Name + @" - " + subPage.RecursiveSubPageCount + @" subpages";
                subPageNode.ToolTipText = subPage.LastModifiedTime.ToString();
                // Attached before the FullPath check for the same reason as in AddSectionNode.
                pageNode.Nodes.Add(subPageNode);
                if (subPageNode.FullPath == _selectedNodeFullPath)
                    treeView.SelectedNode = subPageNode;

                AddSubPageNodes(subPageNode, subPage);
            }
        }

        /// <summary>
        /// Adds a group's sections first, then each nested group with its own subtree, recursing to
        /// any depth.
        /// </summary>
        private void AddSectionGroupToTree(OnenoteSectionGroup sectionGroup, TreeNode sectionGroupNode) {
            foreach (OnenoteSection section in sectionGroup.Sections) {
                AddSectionNode(sectionGroupNode, section);
            }

            foreach (OnenoteSectionGroup childSectionGroup in sectionGroup.SectionGroups) {
                var childSectionGroupNode = sectionGroupNode.Nodes.Add(childSectionGroup.Name);
                childSectionGroupNode.Tag = childSectionGroup;
                childSectionGroupNode.ForeColor = Color.Navy;
                childSectionGroupNode.ImageIndex = 1;
                childSectionGroupNode.SelectedImageIndex = 1;
                childSectionGroupNode.ToolTipText = childSectionGroup.Name + @" - " + childSectionGroup.SectionGroups.Count(sg => !sg.IsRecycleBin) + @" section groups - " + childSectionGroup.TotalSectionCount + @" sections - " + childSectionGroup.TotalPageCount + @" pages";
                childSectionGroupNode.ToolTipText = childSectionGroup.LastModifiedTime.ToString();
                if (childSectionGroupNode.FullPath == _selectedNodeFullPath)
                    treeView.SelectedNode = childSectionGroupNode;

                AddSectionGroupToTree(childSectionGroup, childSectionGroupNode);
            }
        }

        /// <summary>
        /// Asks for confirmation, sorts the selected item through its model object with the chosen
        /// key, order and recursion, then reloads the tree. Exceptions from the sort are shown in a
        /// message box instead of propagating.
        /// </summary>
        private void OnSortButtonClick(object sender, EventArgs e) {
            var result = MessageBox.Show(@"Sorting cannot be undone! Continue?", @"OneNote 2010 Sort", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No) {
                treeView.Focus();
                return;
            }

            // Saved before sorting so the rebuild reselects the same item even though every node
            // is recreated.
            _selectedNodeFullPath = treeView.SelectedNode.FullPath;

            var sortBy = sortByNameRadioButton.Checked ? SortBy.Name : SortBy.LastModifiedTime;
            // SortOrder is the System.Data.SqlClient enum brought in by the using alias; both
            // radio groups are read at click time.
            var sortOrder = ascendingRadioButton.Checked ? SortOrder.Ascending : SortOrder.Descending;
            var recursiveSort = recursiveCheckbox.Checked;

            try {
                // The Tag's runtime type picks the operation: a page or section sorts its pages, a
                // section group its sections and section groups, a notebook its sections.
                var page = treeView.SelectedNode.Tag as OnenotePage;
                if (page != null)
                    page.SortPages(sortOrder, recursiveSort, sortBy);

                var section = treeView.SelectedNode.Tag as OnenoteSection;
                if (section != null)
                    section.SortPages(sortOrder, recursiveSort, sortBy);

                var sectionGroup = treeView.SelectedNode.Tag as OnenoteSectionGroup;
                if (sectionGroup != null)
                    sectionGroup.SortSectionsAndSectionGroups(sortOrder, recursiveSort, sortBy);

                var notebook = treeView.SelectedNode.Tag as OnenoteNotebook;
                if (notebook != null)
                    notebook.SortSections(sortOrder, recursiveSort, sortBy);

                // A Tag not derived from OnenoteBaseType makes this cast throw, which the catch
                // below reports.
                var name = ((OnenoteBaseType) treeView.SelectedNode.Tag).Name;
                MessageBox.Show(string.Format("\"{0}\" sorted", name), Text);
                BuildTree();
            }
            catch (Exception exception) {
                var message = exception.Message;
                // COM failures read like "Exception from HRESULT: 0x80042001", which splits into
                // four words with the code at index 3; that code is shown as "Invalid XML". The
                // length check keeps shorter messages from indexing past the array.
                var messageParts = exception.Message.Split(' ');
                if (messageParts.Length > 3 && messageParts[3] == "0x80042001") {
                    message = "Invalid XML";
                }
                MessageBox.Show(message, @"Sorting failed!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            treeView.Focus();
            // Runs after success and failure alike, so the tree is reloaded from the application
            // whatever state the sort left.
            BuildTree();
        }

        private void OnTreeViewSelect(object sender, TreeViewEventArgs e) {
            // Recorded so later rebuilds restore this selection, then the Sort button and summary
            // are refreshed.
            _selectedNodeFullPath = treeView.SelectedNode.FullPath;

            UpdateUiLabels();
        }

        /// <summary>
        /// Derives the Sort button state and summary from the selected node. Unknown Tags and leaf
        /// nodes disable sorting at once; otherwise a summary is built per type, and an empty one
        /// disables the button again. For example, a section with one page and recursion off yields
        /// no text, so it shows "Nothing to sort".
        /// </summary>
        private void UpdateUiLabels() {
            // Nodes with any other Tag leave the summary label and Navigate button as they were.
            if (!(treeView.SelectedNode.Tag is OnenotePage || treeView.SelectedNode.Tag is OnenoteSection || treeView.SelectedNode.Tag is OnenoteSectionGroup || treeView.SelectedNode.Tag is OnenoteNotebook)) {
                sortButton.Text = @"Nothing to sort";
                sortButton.Enabled = false;
                return;
            }

            var node = treeView.SelectedNode.Tag as OnenoteBaseType;

            navigateToButton.Enabled = node.Id != null;

            var sortSummary = string.Empty;
            // A node with no child nodes has nothing beneath it to reorder.
            if (treeView.SelectedNode.Nodes.Count <= 0) {
                sortSummaryLabel.Text = @"Nothing to sort";
                sortButton.Text = @"Nothing to sort";
                sortButton.Enabled = false;
                return;
            }

            sortSummary = string.Empty;
            // Enabled here first; the empty-summary check at the end disables it again when no
            // branch produced text.
            sortButton.Text = @"Sort """ + node.Name + @"""";
            sortButton.Enabled = true;
            if (node is OnenotePage) {
                var page = (OnenotePage) node;
                sortSummary = string.Empty;
                // A single child needs no reordering, so at least two are required before the
                // subpages are mentioned.
                if (page.Pages.Count > 1) {
                    sortSummary += string.Format(@"Will sort the {0} subpages of page ""{1}"" in section ""{2}"" in notebook ""{3}"".", page.Pages.Count, page.Name, page.ParentSection.Name, page.ParentSection.ParentNotebook.Name);
                }

                if (recursiveCheckbox.Checked) {
                    // Counts subpages below the direct children, e.g. a RecursiveSubPageCount of 5
                    // with 2 direct subpages leaves 3 embedded ones.
                    var subpageCount = page.RecursiveSubPageCount - page.Pages.Count;
                    if (subpageCount > 0) {
                        if (page.Pages.Count > 1) {
                            sortSummary += Environment.NewLine;
                            sortSummary += string.Format(@"In addition, there are {0} embedded subpages, which will also be sorted.", subpageCount);
                        }
                        else {
                            sortSummary += string.Format(@"There are {0} embedded subpages, which will be sorted.", subpageCount);
                        }
                    }
                }
            }

            if (node is OnenoteSection) {
                var section = (OnenoteSection) node;
                sortSummary = string.Empty;
                if (section.Pages.Count > 1) {
                    sortSummary += string.Format(@"Will sort the {0} pages in section ""{1}"" in notebook ""{2}"".", section.Pages.Count, section.Name, section.ParentNotebook.Name);
                }

                if (recursiveCheckbox.Checked) {
                    // Totals every page's RecursiveSubPageCount and mentions it only above 1, e.g.
                    // pages with 0, 2 and 1 subpages give 3.
                    var subpageCount = section.Pages.Sum(page => page.RecursiveSubPageCount);
                    if (subpageCount > 1) {
                        if (section.Pages.Count > 1) {
                            sortSummary += Environment.NewLine;
                            sortSummary += string.Format(@" In addition, there are {0} embedded subpages, which will also be sorted.", subpageCount);
                        }
                        else {
                            sortSummary += string.Format(@" There are {0} embedded subpages, which will be sorted.", subpageCount);
                        }
                    }
                }
            }

            if (node is OnenoteSectionGroup) {
                var sectionGroup = (OnenoteSectionGroup) node;
                sortSummary = string.Empty;
                // Only direct sections are counted here; the recursive text reports
                // TotalSectionCount and TotalPageCount of the whole group.
                if (sectionGroup.Sections.Count > 1) {
                    sortSummary = string.Format(@"Will sort the {0} sections in section group ""{1}"".", sectionGroup.Sections.Count, sectionGroup.Name);
                }

                if (recursiveCheckbox.Checked) {
                    if (sectionGroup.Sections.Count > 1) {
                        sortSummary += Environment.NewLine;
                        sortSummary += @"All pages and all sections in all section groups in this section group will also be sorted.";
                        sortSummary += string.Format(@" There are {0} sections in this section group, with a total of {1} pages.", sectionGroup.TotalSectionCount, sectionGroup.TotalPageCount);
                    }
                    else {
                        sortSummary += @"All pages and all sections in all section groups in this section group will be sorted.";
                        sortSummary += string.Format(@" There are {0} sections in this section group, with a total of {1} pages.", sectionGroup.TotalSectionCount, sectionGroup.TotalPageCount);
                    }
                }
            }

            if (node is OnenoteNotebook) {
                var notebook = (OnenoteNotebook) node;
                sortSummary = string.Empty;
                if (notebook.Sections.Count > 1) {
                    sortSummary = string.Format(@"Will sort the {0} sections in notebook ""{1}"".", notebook.Sections.Count, notebook.Name);
                }

                // With recursion on, a notebook always gets text, so its Sort button stays enabled
                // even with a single section.
                if (recursiveCheckbox.Checked) {
                    sortSummary += @"All pages and all sections in all section groups in this notebook will be sorted!";

                    sortSummary += string.Format(@" There are {0} sections in this notebook, with a total of {1} pages.", notebook.TotalSectionCount, notebook.TotalPageCount);
                }
            }

            sortSummaryLabel.Text = sortSummary;
            if (sortSummary == string.Empty) {
                sortSummaryLabel.Text = @"Nothing to sort";
                sortButton.Text = @"Nothing to sort";
                sortButton.Enabled = false;
            }
        }

        private void OnRefreshTreeButtonClick(object sender, EventArgs e) {
            // Rebuilding keeps the current selection through _selectedNodeFullPath.
            BuildTree();
        }

        private void OnAscendingRadioButtonCheckedChanged(object sender, EventArgs e) {
            // Returns focus to the tree so keyboard navigation continues after an option changes.
            treeView.Focus();
        }

        private void OnDescendingRadioButtonCheckedChanged(object sender, EventArgs e) {
            treeView.Focus();
        }

        private void OnRecursiveCheckboxCheckedChanged(object sender, EventArgs e) {
            // The recursive option changes the summary, so the labels are recomputed before focus
            // returns to the tree.
            UpdateUiLabels();
            treeView.Focus();
        }

        private void OnSortByNameRadioButtonCheckedChanged(object sender, EventArgs e) {
            treeView.Focus();
        }

        private void OnSortByLastModifiedRadioButtonCheckedChanged(object sender, EventArgs e) {
            // Only stores the choice; OnSortButtonClick reads sortByNameRadioButton itself when
            // sorting.
            _sortByLastModified = sortByLastModifiedRadioButton.Checked;
        }

        /// <summary>
        /// Visits the subtree parent first, so every descendant's Text is replaced as well.
        /// </summary>
        private void SetNodeText(TreeNode node) {
            // Retrieve the node text from the node's Name property. 
            node.Text = node.Name;
            foreach (TreeNode tn in node.Nodes) {
                // Recursively visit each child node and set its text. 
                SetNodeText(tn);
            }
        }

        /// <summary>
        /// Opens the selected item in the application by its id; UpdateUiLabels enables this button
        /// only for a non-null Id.
        /// </summary>
        private void OnNavigateToButtonClick(object sender, EventArgs e) {
            var objectId = ((OnenoteBaseType) treeView.SelectedNode.Tag).Id;
            // The item's own note application object, shared by the whole hierarchy, navigates to
            // its id; no new COM object is created per click.
            var oneNote = ((OnenoteBaseType) treeView.SelectedNode.Tag).OnenoteApplication;
            oneNote.NavigateTo(objectId);
            treeView.Focus();
        }
    }
}
