/*
 * Enumerates the lines to display from a list of logical lines: with wrapping on, each logical
 * line is expanded into its sub-lines in order; with wrapping off, the logical lines are yielded
 * as they are.
 */
namespace ZendeRel.Text
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;
	
    public class VisualLineEnumerator : IEnumerable<LineRun>
    {
        private readonly bool lineWrap;
        private readonly IList<LineRun> logicalLines;

        public VisualLineEnumerator(IList<LineRun> logicalLines, bool lineWrap)
        {
            this.logicalLines = logicalLines;
            this.lineWrap = lineWrap;
        }

        public IEnumerator<LineRun> GetEnumerator()
        {
            // This iterator body runs only when enumeration begins, so the list's contents at that
            // moment are what is yielded.
            if (this.lineWrap)
            {
                foreach (LineRun run1 in this.logicalLines)
                {
                    foreach (LineRun run2 in run1.SubLines)
                    {
                        yield return run2;
                    }
                }
            }
            else
            {
                foreach (LineRun run3 in this.logicalLines)
                {
                    yield return run3;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
