/*
 * Carries a chosen branch type in an event and converts it to the matching graphic class.
 */
using System;
using MineTro; 
using MineTro.GUI;

namespace SyvoRa.Panels
{
    public class BranchTypeSelectionChangedEventArgs : EventArgs
    {
        private BranchTypes _selectedBranchType;

        public BranchTypeSelectionChangedEventArgs(BranchTypes type)
        {
            _selectedBranchType = type;
        }

        public BranchTypes SelectedBranchType
        {
            get { return _selectedBranchType; }
            set
            {
                // The comparison only skips an assignment that would change nothing; the result is
                // the same either way.
                if (_selectedBranchType != value)
                {
                    _selectedBranchType = value;
                }
            }
        }

        /// <summary>
        /// Maps each of the four listed branch types to its graphic class; any other value falls
        /// back to GC_Line, which is the initial value of ret.
        /// </summary>
        public GRAPHIC_CLASS GetGRAPHIC_CLASS()
        {
            GRAPHIC_CLASS ret = GRAPHIC_CLASS.GC_Line;

            switch (_selectedBranchType)
            {
                case BranchTypes.Line:
                    ret = GRAPHIC_CLASS.GC_Line;
                    break;
                case BranchTypes.Rectangle:
                    ret = GRAPHIC_CLASS.GC_Rectangle;
                    break;
                case BranchTypes.Oval:
                    ret = GRAPHIC_CLASS.GC_Oval;
                    break;
                case BranchTypes.Flexibranch:
                    ret = GRAPHIC_CLASS.GC_Flexibranch;
                    break;
            }

            return ret;
        }

    }
}
