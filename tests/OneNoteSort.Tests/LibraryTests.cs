/*
 * Checks the WelveDex model that OnenoteHierarchy builds from the hierarchy file. It covers the
 * current notebook, section and page, section and page counts with the recycle bin left out, how
 * pages nest by level, with a dummy page filling a skipped level, and reading page content. The
 * last test writes a title and a note through the stub and reads them back from a fresh hierarchy.
 */
using System.Linq;
using WelveDex;
using Xunit;

namespace OneNoteSort.Tests
{
    public class LibraryTests : HierarchyFileTest
    {
        [Fact]
        public void FindsTheCurrentItemsAndCountsWithoutTheRecycleBin()
        {
            var hierarchy = new OnenoteHierarchy();
            Assert.Equal("Work Notebook", hierarchy.CurrentNotebook.Name);
            Assert.Equal("Projects", hierarchy.CurrentSection.Name);
            Assert.Equal("Backlog", hierarchy.CurrentPage.Name);

            // Eight sections outside the bin; the pages count the dummy page filling a skipped level.
            var work = hierarchy.CurrentNotebook;
            Assert.Equal(8, work.TotalSectionCount);
            Assert.Equal(19, work.TotalPageCount);
            // Single also requires the notebook to have exactly one section group flagged as the
            // recycle bin.
            var bin = work.SectionGroups.Single(g => g.IsRecycleBin);
            Assert.Equal(0, bin.TotalSectionCount);
            Assert.Equal(0, bin.TotalPageCount);
        }

        [Fact]
        public void NestsPagesByLevelAndFillsASkippedLevelWithADummyPage()
        {
            var projects = Section(new OnenoteHierarchy(), "Projects");
            Assert.Equal(new[] { "Roadmap", "Backlog", "Archive", "Meeting notes" }, Names(projects.Pages));
            var roadmap = projects.Pages[0];
            Assert.Equal(new[] { "Q2 goals", "Q1 goals" }, Names(roadmap.Pages));
            Assert.Equal(new[] { "Hiring", "Budget" }, Names(roadmap.Pages[1].Pages));
            // The 4 are Q2 goals and Q1 goals plus Q1 goals' own Hiring and Budget, so the count
            // goes below the direct children.
            Assert.Equal(4, roadmap.RecursiveSubPageCount);
            // Only the direct subpages are named, joined by a single space.
            Assert.Equal("Q2 goals Q1 goals", roadmap.SubPageNames);

            // Archive's only child is the dummy page. It has no ID because it is not stored in the
            // file, and it takes level 2, the level of a direct subpage.
            var dummy = projects.Pages[2].Pages.Single();
            Assert.True(dummy.IsDummyPage);
            Assert.Null(dummy.Id);
            Assert.Equal(2, dummy.PageLevel);
            Assert.Equal(new[] { "2010" }, Names(dummy.Pages));
        }

        [Fact]
        public void ReadsAPagesTitleAndOutlines()
        {
            var backlog = new OnenoteHierarchy().CurrentPage;
            backlog.ProcessPageContent();
            Assert.Equal("Backlog", backlog.Title);
            // A sub-bullet is listed once, after its parent, and its text is not in the parent's.
            var texts = backlog.Outlines.Single().OutlineElementChildren.Single().OutlineElements.Select(oe => oe.Text);
            Assert.Equal(new[] { "Fix the login page", "Check the password reset", "Write the user guide" }, texts);

            // Roadmap's stored content has no title, so Title stays null instead of falling back
            // to the page name.
            var untitled = Section(new OnenoteHierarchy(), "Projects").Pages[0];
            untitled.ProcessPageContent();
            Assert.Null(untitled.Title);
        }

        [Fact]
        public void WritesATitleAndATextNote()
        {
            var roadmap = Section(new OnenoteHierarchy(), "Projects").Pages[0];
            roadmap.CreateTitle("Plan for 2012");
            roadmap.CreateTextNote("Ship the beta");
            // The second title must replace the first rather than add another, which the
            // single-title check below confirms.
            roadmap.CreateTitle("Plan for 2013");

            // A new hierarchy is loaded so that the checks read what was written to the file, not
            // state kept in memory.
            roadmap = Section(new OnenoteHierarchy(), "Projects").Pages[0];
            roadmap.ProcessPageContent();
            Assert.Equal("Plan for 2013", roadmap.Title);
            Assert.Equal("Ship the beta", roadmap.Outlines.Single().OutlineElementChildren.Single().OutlineElements.Single().Text);
        }
    }
}
