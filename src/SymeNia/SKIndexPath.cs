/*
 * A value type that addresses either a row within a section or, through the one-argument
 * constructor, a whole section with isSection set and row zero. ToString prints either the section
 * alone or the section and row.
 */
using System;

namespace SymeNia
{
    public struct SKIndexPath
    {
        public int section;
        public int row;
        public bool isSection;

        public SKIndexPath(int section, int row)
        {
            this.section = section;
            this.row = row;
            this.isSection = false;
        }

        public SKIndexPath(int section)
        {
            this.row = 0;
            this.section = section;
            this.isSection = true;
        }

        public override string ToString()
        {
            if (isSection)
            {
                return string.Format("[SKIndexPath: Section={0}]", section);
            }
            else
            {
                return string.Format("[SKIndexPath: Index={0}-{1}]", section, row);
            }
        }
    }
}
