/*
 * Groups a named part's flash settings and preparation step with the pages built from them;
 * TryBuildPages must run before Pages holds anything.
 */
using System.Collections.Generic;

namespace SoftwareUpdate
{
    public class FlashPart
    {
        private List<FlashPage> pages;

        public FlashPart()
        {
            Flash = new Flash();
            Prepare = new FlashPrepare();
            Pages = new List<FlashPage>();
        }

        public string PartName { get; set; }

        public FlashPrepare Prepare { get; set; }

        public Flash Flash { get; set; }

        internal List<FlashPage> Pages
        {
            get { return pages; }
            private set { pages = value; }
        }

        internal bool TryBuildPages()
        {
            List<FlashPage> pageCollection;
            var result = FlashPageSplitter.TryBuildPages(this.Flash, out pageCollection);

            // Pages is replaced even on failure, leaving an empty list in place of any older
            // pages.
            Pages = pageCollection;

            return result;
        }
    }
}
