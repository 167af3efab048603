/*
 * Drives the OneNoteSort form against the copy of the sample notebooks that HierarchyFileTest sets
 * up for each test, finding controls by name and tree nodes by their text path. The tests check
 * how the tree is built, what selecting a node does to the sort button and summary, and that
 * Navigate To writes isCurrentlyViewed into the file. They also check that Refresh rereads the
 * file after it is edited on disk between clicks.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace OneNoteSort.Tests
{
    public class FormTests : HierarchyFileTest
    {
        /// <summary>
        /// Controls.Find with searchAllChildren set to true looks through nested containers, and
        /// Single throws unless exactly one control has the name.
        /// </summary>
        static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Walks the path one level at a time, taking each name from the children of the node found
        /// before it; Single throws if a level has no node with that text or more than one. An
        /// empty path returns null.
        /// </summary>
        static TreeNode Node(Form form, params string[] path)
        {
            var nodes = Control<TreeView>(form, "treeView").Nodes;
            TreeNode node = null;
            foreach (var text in path)
            {
                node = nodes.Cast<TreeNode>().Single(n => n.Text == text);
                nodes = node.Nodes;
            }
            return node;
        }

        static string[] Texts(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void BuildsTheTreeByNicknameWithoutTheRecycleBin()
        {
            using (var form = new OneNoteSortNamespace.OneNoteSort())
            {
                // The top level shows notebook nicknames ("Work"), while the summary below uses
                // the notebook's name "Work Notebook".
                Assert.Equal(new[] { "Work", "Personal" }, Control<TreeView>(form, "treeView").Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Projects", "Contacts", "Ideas", "Clients", "Admin" }, Texts(Node(form, "Work")));
                Assert.Equal(new[] { "Globex", "Acme", "Initrode", "Former clients" }, Texts(Node(form, "Work", "Clients")));
                Assert.Equal(new[] { "Hiring", "Budget" }, Texts(Node(form, "Work", "Projects", "Roadmap", "Q1 goals")));
                // "[DummyPage]" is the tree text for the dummy page that fills the skipped level
                // between Archive and its subpage "2010".
                Assert.Equal(new[] { "2010" }, Texts(Node(form, "Work", "Projects", "Archive", "[DummyPage]")));
            }
        }

        [Fact]
        public void SelectingANodeSetsTheSummaryAndTheSortButton()
        {
            using (var form = new OneNoteSortNamespace.OneNoteSort())
            {
                // The form is shown before any selection is made, which the first test skips
                // because it only reads nodes.
                form.Show();
                var tree = Control<TreeView>(form, "treeView");
                var sortButton = Control<Button>(form, "sortButton");
                var summary = Control<Label>(form, "sortSummaryLabel");

                tree.SelectedNode = Node(form, "Work", "Projects");
                Assert.Equal("Sort \"Projects\"", sortButton.Text);
                Assert.True(sortButton.Enabled);
                // The 4 pages are the section's top-level pages, Roadmap, Backlog, Archive and
                // Meeting notes, and not their subpages.
                Assert.Equal("Will sort the 4 pages in section \"Projects\" in notebook \"Work Notebook\".", summary.Text);

                // Backlog has no child nodes, so the button is disabled and says there is nothing
                // to sort.
                tree.SelectedNode = Node(form, "Work", "Projects", "Backlog");
                Assert.Equal("Nothing to sort", sortButton.Text);
                Assert.False(sortButton.Enabled);

                // One child is nothing to sort, unless recursion reaches embedded subpages.
                tree.SelectedNode = Node(form, "Work", "Projects", "Archive");
                Assert.Equal("Nothing to sort", summary.Text);
                Control<CheckBox>(form, "recursiveCheckbox").Checked = true;
                // The one embedded subpage is "2010", which sits under Archive's dummy page.
                Assert.Equal("There are 1 embedded subpages, which will be sorted.", summary.Text);
                Assert.True(sortButton.Enabled);
            }
        }

        [Fact]
        public void NavigateToMarksTheItemAndRefreshShowsAChangedFile()
        {
            using (var form = new OneNoteSortNamespace.OneNoteSort())
            {
                form.Show();
                Control<TreeView>(form, "treeView").SelectedNode = Node(form, "Work", "Ideas", "App idea");
                Control<Button>(form, "navigateToButton").PerformClick();
                // The bool? cast reads "true" as true and a missing attribute as null, so only
                // marked elements pass the filter.
                var viewed = XDocument.Load(FilePath).Descendants().Where(e => (bool?)e.Attribute("isCurrentlyViewed") == true);
                // The notebook, section and page come out in document order. The stub marks every
                // ancestor except the document root, so the root is not in the list.
                Assert.Equal(new[] { "{NB-WORK}", "{S-IDEAS}", "{P-APP}" }, viewed.Select(e => (string)e.Attribute("ID")));

                // The refresh keeps a selected notebook selected.
                Control<TreeView>(form, "treeView").SelectedNode = Node(form, "Work");
                // The file is edited as raw text, outside the stub, so only Refresh can bring the
                // new name into the tree; the contacts keep their file order.
                File.WriteAllText(FilePath, File.ReadAllText(FilePath).Replace("name=\"Zoe\"", "name=\"Zoey\""));
                Control<Button>(form, "refreshTreeButton").PerformClick();
                Assert.Equal(new[] { "Zoey", "Adam", "Mike" }, Texts(Node(form, "Work", "Contacts")));
                Assert.Equal("Work", Control<TreeView>(form, "treeView").SelectedNode.Text);

                // When the selected item was renamed, the refresh leaves nothing selected.
                Control<TreeView>(form, "treeView").SelectedNode = Node(form, "Personal");
                // Changing the nickname removes the "Personal" node, so the old selection has no
                // node to return to.
                File.WriteAllText(FilePath, File.ReadAllText(FilePath).Replace("nickname=\"Personal\"", "nickname=\"Home\""));
                Control<Button>(form, "refreshTreeButton").PerformClick();
                Assert.Null(Control<TreeView>(form, "treeView").SelectedNode);
                Assert.False(Control<Button>(form, "sortButton").Enabled);
                Assert.False(Control<Button>(form, "navigateToButton").Enabled);
            }
        }
    }
}
