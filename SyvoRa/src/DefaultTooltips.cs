/*
 * Supplies ready-made tooltip contents for the application's commands, one read-only static
 * property per command. Every property getter builds a new SuperTooltipInfo through CreateNewInfo,
 * which fills in only the body text and the color held in defaultColor. Body text comes from
 * localized MsgStr strings. Some getters append the command's keyboard shortcut in parentheses,
 * formatted by AppShortcut.ShortcutToString each time the property is read. The tool palette
 * getters instead join two messages with a blank line between them. The only shared state is
 * defaultColor, read once when the class is initialized, so callers need no setup call before
 * reading any property.
 */
using System;
using DevComponents.DotNetBar;
using ZendeRel;
using MineTro.GUI;
using ZendeRel.Resources;

namespace SyvoRa
{
    /// <summary>
    /// Keeps no state besides the color, so callers read a property each time they need a tooltip
    /// and receive an object of their own.
    /// </summary>
    public static class DefaultTooltips
    {
        /// <summary>
        /// The enum value is copied from the shared tooltip manager's default settings when this
        /// class is initialized. A later change to DefaultTooltipSettings.Color is therefore not
        /// seen by tooltips built afterwards.
        /// </summary>
        private static eTooltipColor defaultColor
            = ZendeRel.ToolTipManager.Shared.ToolTip.DefaultTooltipSettings.Color;

        /// <summary>
        /// Every property funnels through this factory, so the header, footer, images or color of
        /// all these tooltips can be changed in this one place.
        /// </summary>
        private static SuperTooltipInfo CreateNewInfo(string bodyText)
        {
            // Header and footer text are empty strings and both images are null, so only bodyText
            // and the color reach the popup. bodyText is passed on exactly as given, with no check
            // for null or empty text.
            return new SuperTooltipInfo("", "", bodyText, null, null,
                 defaultColor);
        }

        /// <summary>
        /// Reads KeyController.Shared.AddBranchKey on each get, so after that binding changes, the
        /// next tooltip built shows the new key.
        /// </summary>
        public static SuperTooltipInfo AddNewBranch
        {
            get
            {
                // With message text T and shortcut string S, the "{0} ({1})" pattern gives a body
                // of "T (S)". Every shortcut-bearing property below that uses ShortcutToString
                // follows this same pattern.
                return CreateNewInfo(string.Format(
                    "{0} ({1})", MsgStr.AddBranch,
                    AppShortcut.ShortcutToString(
                     KeyController.Shared.AddBranchKey)));
            }
        }

        /// <summary>
        /// A plain message with no shortcut suffix. Like every getter here, it returns a fresh
        /// instance on each read, so altering one returned object leaves the others untouched.
        /// </summary>
        public static SuperTooltipInfo AddNewMap
        {
            get { return CreateNewInfo(
                MsgStr.AddNewMap); }
        }

        /// <summary>
        /// Takes the sibling shortcut from KeyController.Shared, as AddNewBranch does, while the
        /// window toggles further down take theirs from static AppShortcut keys.
        /// </summary>
        public static SuperTooltipInfo AddNewSibling
        {
            get
            {
                return CreateNewInfo(string.Format(
                    "{0} ({1})", MsgStr.AddSibling,
                    AppShortcut.ShortcutToString(
                    KeyController.Shared.AddSiblingKey)));
            }
        }

        /// <summary>
        /// The two suggestion entries differ only in their MsgStr message, SuggestChildBranch
        /// versus SuggestSiblingBranch.
        /// </summary>
        public static SuperTooltipInfo SuggestChild
        {
            get
            {
                return CreateNewInfo(MsgStr.SuggestChildBranch);
            }
        }

        public static SuperTooltipInfo SuggestSibling
        {
            get
            {
                return CreateNewInfo(MsgStr.SuggestSiblingBranch);
            }
        }

        public static SuperTooltipInfo DeleteSelectedBranch
        {
            get
            {
                return CreateNewInfo(MsgStr.DeleteSelectedBranches);
            }
        }

        /// <summary>
        /// The branch-editing entries from here down to EditBranchHyperlinks each wrap a single
        /// MsgStr message and carry no shortcut suffix.
        /// </summary>
        public static SuperTooltipInfo ChangeBranchType
        {
            get
            {
                return CreateNewInfo(MsgStr.ChangeBranchType);
            }
        }

        public static SuperTooltipInfo HideShowChildrenBranches
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ShowHideChildrenBranches);
            }
        }

        public static SuperTooltipInfo AddAttachedGraphics
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.AttachGraphic);
            }
        }

        public static SuperTooltipInfo DeleteAttachedGraphics
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.DeleteSelectedAttachedGraphics);
            }
        }

        public static SuperTooltipInfo OrderAttachedGraphics
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.OrderAttachedGraphics);
            }
        }

        public static SuperTooltipInfo AddLink
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.AddLinkLine);
            }
        }

        public static SuperTooltipInfo ChangeColorsGraphicsBranches
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeColorsGraphicsBranches);
            }
        }

        public static SuperTooltipInfo ChangeColorsBranches
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeColorsBranches);
            }
        }

        public static SuperTooltipInfo EditBranchBoundary
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.AddBranchBoundary);
            }
        }

        public static SuperTooltipInfo ChangeBranchTextSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeBranchTextSettings);
            }
        }

        public static SuperTooltipInfo SetupBranchOutlineNumbers
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.SetupBranchOutlineNumbers);
            }
        }

        public static SuperTooltipInfo ChangeBranchLayoutOptions
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeBranchLayoutOptions);
            }
        }

        public static SuperTooltipInfo EditBranchTaskInformation
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditBranchTaskInformation);
            }
        }

        public static SuperTooltipInfo EditBranchHyperlinks
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditHyperlink);
            }
        }

        /// <summary>
        /// The shortcut shown comes from AppShortcut.KeyTextWindow, whose name differs from this
        /// property's, and is formatted fresh on each read.
        /// </summary>
        public static SuperTooltipInfo ToggleNotesWindow
        {
            get
            {
                return CreateNewInfo(string.Format(
                    "{0} ({1})", MsgStr.ShowHideNotesWindow,
                    AppShortcut.ShortcutToString(
                    AppShortcut.KeyTextWindow)));
            }
        }

        /// <summary>
        /// Most document-level entries below have a map-level counterpart further down; each wraps
        /// its own MsgStr message without a shortcut.
        /// </summary>
        public static SuperTooltipInfo ChangeDocumentBackground
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeDocumentBackground);
            }
        }

        public static SuperTooltipInfo ChangeDocumentViewSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeDocumentViewSettings);
            }
        }

        public static SuperTooltipInfo ChangeMapViewSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeMapViewSettings);
            }
        }

        public static SuperTooltipInfo ChangeMapBackground
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeMapBackground);
            }
        }

        /// <summary>
        /// The key name is written into the format string itself, so this body reads "T (F11)"
        /// whatever any AppShortcut binding holds. It is the only shortcut suffix in this class not
        /// produced by ShortcutToString.
        /// </summary>
        public static SuperTooltipInfo ToggleFullscreenmode
        {
            get
            {
                return CreateNewInfo(string.Format(
                    "{0} (F11)", 
                    MsgStr.SwitchToFromFullscreenMode));
            }
        }

        public static SuperTooltipInfo EditDocumentMetadata
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditDocumentMetadata);
            }
        }

        public static SuperTooltipInfo EditDocumentTextSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditDocumentTextSettings);
            }
        }

        public static SuperTooltipInfo EditDocumentLayoutSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditDocumentLayoutSettings);
            }
        }

        public static SuperTooltipInfo EditDocumentOutlineNumberingSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditDocumentOutlineNumberingSettings);
            }
        }

        public static SuperTooltipInfo EditDocumentBoundarySettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditDocumentBoundarySettings);
            }
        }

        public static SuperTooltipInfo EditDocumentTaskSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditDocumentTaskSettings);
            }
        }

        public static SuperTooltipInfo EditDocumentScreenwriterSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditDocumentScreenwriterSettings);
            }
        }

        public static SuperTooltipInfo EditDocumentColorSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditDocumentColorSettings);
            }
        }

        /// <summary>
        /// These are the map-level counterparts of the document settings entries above, in the same
        /// order: text, layout, outline numbering, boundary, task, screenwriter, color.
        /// </summary>
        public static SuperTooltipInfo EditMapTextSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditMapTextSettings);
            }
        }

        public static SuperTooltipInfo EditMapLayoutSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditMapLayoutSettings);
            }
        }

        public static SuperTooltipInfo EditMapOutlineNumberingSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditMapOutlineNumberingSettings);
            }
        }

        public static SuperTooltipInfo EditMapBoundarySettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditMapBoundarySettings);
            }
        }

        public static SuperTooltipInfo EditMapTaskSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditMapTaskSettings);
            }
        }

        public static SuperTooltipInfo EditMapScreenwriterSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditMapScreenwriterSettings);
            }
        }

        public static SuperTooltipInfo EditMapColorSettings
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.EditMapColorSettings);
            }
        }

        /// <summary>
        /// These are the z-order entries for graphics; each body is a single MsgStr message with no
        /// shortcut.
        /// </summary>
        public static SuperTooltipInfo GraphicBringToFront
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.MoveSelectedGraphicsForwardOnePosition);
            }
        }

        public static SuperTooltipInfo GraphicMoveToFront1Level
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.BringSelectedGraphicToFront);
            }
        }

        public static SuperTooltipInfo GraphicSendToBack
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.SendSelectedGraphicToBack);
            }
        }

        public static SuperTooltipInfo GraphicMoveToBack1Level
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.MoveSelectedGraphicsBackOnePosition);
            }
        }

        /// <summary>
        /// The graphic appearance entries for fill, shape, line and shadow likewise wrap one
        /// message each.
        /// </summary>
        public static SuperTooltipInfo GraphicFillColor
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeFillColor);
            }
        }

        public static SuperTooltipInfo GraphicShape
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeShape);
            }
        }

        public static SuperTooltipInfo GraphicLineColor
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeLineColorAndStyle);
            }
        }

        public static SuperTooltipInfo GraphicShadow
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ChangeGraphicShadow);
            }
        }

        /// <summary>
        /// The text in parentheses is whatever key AppShortcut.KeyFind formats to. It is
        /// recomputed on every read, like the other AppShortcut-based popups.
        /// </summary>
        public static SuperTooltipInfo ToolsFind
        {
            // Uses the same "{0} ({1})" pattern as AddNewBranch, but with a static AppShortcut key
            // rather than a KeyController binding.
            get
            {
                return CreateNewInfo(string.Format(
                    "{0} ({1})", MsgStr.ShowHideFindWindow,
                    AppShortcut.ShortcutToString(
                    AppShortcut.KeyFind)));
            }
        }

        /// <summary>
        /// The navigator, outline view, tool palette and graphics library toggles follow the same
        /// pattern, each paired with its own AppShortcut window key.
        /// </summary>
        public static SuperTooltipInfo ToolsNavigator
        {
            get
            {
                return CreateNewInfo(string.Format(
                    "{0} ({1})", MsgStr.ShowHideNavigator,
                    AppShortcut.ShortcutToString(
                    AppShortcut.KeyNavigatorWindow)));
            }
        }

        public static SuperTooltipInfo ToolsOutlineView
        {
            get
            {
                return CreateNewInfo(string.Format(
                    "{0} ({1})", MsgStr.ShowHideOultineView,
                    AppShortcut.ShortcutToString(
                    AppShortcut.KeyOutlineWindow)));
            }
        }

        public static SuperTooltipInfo ToolsToolPalette
        {
            get
            {
                return CreateNewInfo(string.Format(
                    "{0} ({1})", MsgStr.ShowHideToolPalette,
                    AppShortcut.ShortcutToString(
                    AppShortcut.KeyToolWindow)));
            }
        }

        public static SuperTooltipInfo ToolsGraphicsLibrary
        {
            get
            {
                return CreateNewInfo(string.Format(
                    "{0} ({1})", 
                    MsgStr.ShowHideGraphicsAndAdornmentsLibrary,
                    AppShortcut.ShortcutToString(
                    AppShortcut.KeyGraphicLibraryWindow)));
            }
        }

        /// <summary>
        /// The tutor window toggle carries no shortcut suffix, unlike the window toggles just
        /// before it.
        /// </summary>
        public static SuperTooltipInfo ToolsTutorWindow
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ShowHideTutorWindow);
            }
        }

        /// <summary>
        /// The snap line and spellcheck toggles are plain messages without shortcuts.
        /// </summary>
        public static SuperTooltipInfo ToggleSnapLines
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.AcvivateDeactivateSnapLines);
            }
        }

        public static SuperTooltipInfo ToggleSpellcheck
        {
            get
            {
                return CreateNewInfo(
                    MsgStr.ActivateDeactivateSpellchecking);
            }
        }

        /// <summary>
        /// The two mode entries share MsgStr.HintInverseMode as their second paragraph, so editing
        /// that message changes both tooltips.
        /// </summary>
        public static SuperTooltipInfo ToolPaletteNormalMode
        {
            get
            {
                // The "{0}\n\n{1}" pattern places the hint after an empty line: a mode name M and
                // a hint H give "M", a blank line, then "H", so the popup shows two paragraphs.
                return CreateNewInfo(String.Format("{0}\n\n{1}",
                    MsgStr.NormalMode, MsgStr.HintInverseMode));
            }
        }

        public static SuperTooltipInfo ToolPalettePanMode
        {
            get
            {
                return CreateNewInfo(String.Format("{0}\n\n{1}",
                    MsgStr.PanMode, MsgStr.HintInverseMode));
            }
        }

        /// <summary>
        /// The four branch and link tools below all append MsgStr.ToolPaletteRollingDescription as
        /// their second paragraph, so editing that one message changes all four tooltips.
        /// </summary>
        public static SuperTooltipInfo ToolPaletteAddBranchAtCursor
        {
            get
            {
                return CreateNewInfo(String.Format("{0}\n\n{1}",
                   MsgStr.AddChildBranchAtCursor,
                   MsgStr.ToolPaletteRollingDescription));
            }
        }

        public static SuperTooltipInfo ToolPaletteAddChildBranch
        {
            get
            {
                return CreateNewInfo(String.Format("{0}\n\n{1}",
                   MsgStr.AddChildBranch,
                   MsgStr.ToolPaletteRollingDescription));
            }
        }

        public static SuperTooltipInfo ToolPaletteAddSibling
        {
            get
            {
                // Reuses MsgStr.AddSibling, the same message AddNewSibling shows, but without the
                // shortcut suffix and with the rolling description added below it.
                return CreateNewInfo(String.Format("{0}\n\n{1}",
                   MsgStr.AddSibling,
                   MsgStr.ToolPaletteRollingDescription));
            }
        }

        public static SuperTooltipInfo ToolPaletteLinkLine
        {
            get
            {
                return CreateNewInfo(String.Format("{0}\n\n{1}",
                   MsgStr.LinkLine,
                   MsgStr.ToolPaletteRollingDescription));
            }
        }

        /// <summary>
        /// Follows the "T (S)" shortcut pattern with AppShortcut.KeyRapidFireMode, which is
        /// formatted again on each access.
        /// </summary>
        public static SuperTooltipInfo RapidFireMode
        {
            get
            {
                return CreateNewInfo( string.Format("{0} ({1})", 
                    MsgStr.ActivateDeactivateRapidFire, 
                    AppShortcut.ShortcutToString(AppShortcut.KeyRapidFireMode)));
            }
        }
    }
}
