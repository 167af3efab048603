/*
 * Runs the library's sorts on the per-test file, then checks the stored order with StoredNames,
 * which lists a section's pages flat with each subpage after its page, and checks nesting by
 * reloading the hierarchy. SortOrder comes from System.Data.SqlClient.
 */
using System.Data.SqlClient;
using System.Linq;
using WelveDex;
using Xunit;

namespace OneNoteSort.Tests
{
    public class SortTests : HierarchyFileTest
    {
        [Fact]
        public void SortsASectionsPagesByName()
        {
            // The false argument turns recursion off, so only the top-level pages move.
            Section(new OnenoteHierarchy(), "Projects").SortPages(SortOrder.Ascending, false, SortBy.Name);

            // Subpages follow their page, in their old order; the dummy page is not written.
            Assert.Equal(new[] { "Archive", "2010", "Backlog", "Meeting notes", "Roadmap", "Q2 goals", "Q1 goals", "Hiring", "Budget" }, StoredNames("{S-PROJECTS}"));
            var projects = Section(new OnenoteHierarchy(), "Projects");
            Assert.Equal(new[] { "Archive", "Backlog", "Meeting notes", "Roadmap" }, Names(projects.Pages));
            Assert.Equal(new[] { "Q2 goals", "Q1 goals" }, Names(projects.Pages[3].Pages));
        }

        [Fact]
        public void SortsByLastModifiedDescendingIntoSubpages()
        {
            // With recursion on, Roadmap's subpages are stored Q1 goals before Q2 goals, the
            // reverse of their file order.
            Section(new OnenoteHierarchy(), "Projects").SortPages(SortOrder.Descending, true, SortBy.LastModifiedTime);

            Assert.Equal(new[] { "Backlog", "Meeting notes", "Roadmap", "Q1 goals", "Hiring", "Budget", "Q2 goals", "Archive", "2010" }, StoredNames("{S-PROJECTS}"));
        }

        [Fact]
        public void APageSortsItsSubpagesAndLeavesTheRestOfTheSection()
        {
            var roadmap = Section(new OnenoteHierarchy(), "Projects").Pages[0];
            // Sorting from a page moves only Roadmap's block; Backlog, Archive and Meeting notes
            // keep their places and file order.
            roadmap.SortPages(SortOrder.Ascending, true, SortBy.Name);

            Assert.Equal(new[] { "Roadmap", "Q1 goals", "Budget", "Hiring", "Q2 goals", "Backlog", "Archive", "2010", "Meeting notes" }, StoredNames("{S-PROJECTS}"));
            var roadmapPages = Section(new OnenoteHierarchy(), "Projects").Pages[0].Pages;
            Assert.Equal(new[] { "Q1 goals", "Q2 goals" }, Names(roadmapPages));
            // Budget, now the first child of Q1 goals, keeps level 3 after the move.
            Assert.Equal(3, roadmapPages[0].Pages[0].PageLevel);
        }

        [Fact]
        public void ANotebookSortsItsSectionsByTheKeyAndItsSectionGroupsByName()
        {
            var work = new OnenoteHierarchy().CurrentNotebook;
            work.SortSections(SortOrder.Ascending, false, SortBy.LastModifiedTime);

            // The expected list puts Ideas, Projects and Contacts first, then the remaining
            // entries in name order.
            Assert.Equal(new[] { "Ideas", "Projects", "Contacts", "Admin", "Clients", "OneNote_RecycleBin" }, StoredNames("{NB-WORK}"));
            // Recursion is off, so the pages of Contacts keep their file order.
            Assert.Equal(new[] { "Zoe", "Adam", "Mike" }, StoredNames("{S-CONTACTS}"));
        }

        [Fact]
        public void ASectionGroupSortsItsSectionsAndRecursivelyTheirPages()
        {
            var clients = new OnenoteHierarchy().CurrentNotebook.SectionGroups.Single(g => g.Name == "Clients");
            clients.SortSectionsAndSectionGroups(SortOrder.Descending, true, SortBy.Name);

            // Former clients comes after Acme even though by name it would fall between Globex and
            // Acme when sorting descending.
            Assert.Equal(new[] { "Initrode", "Globex", "Acme", "Former clients" }, StoredNames("{G-CLIENTS}"));
            // Recursion reaches into the Globex section and puts its pages in descending name
            // order.
            Assert.Equal(new[] { "Contract", "Calls" }, StoredNames("{S-GLOBEX}"));
        }
    }
}
