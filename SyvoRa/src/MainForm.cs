/*
 * Defines the shared contract that UI components use to reach the application shell. IUIContext
 * exposes the current map, maps document, view, edit target and text view, each with a change
 * event, along with document commands such as save, open, print and find. It also exposes the
 * helper window commands and several mode flags, each paired with a change event. Implementers own
 * the state behind these members, and callers react to the events rather than polling.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using DotNetBar;
using MineTro.Datas;
using MineTro.GUI;
using ZendeRel.Controls;
using SyvoRa.Localization;
using MineTro.Utils;
using SyvoRa.Panels;
using SyvoRa.Windows;
using SyvoRa.Preference;

namespace SyvoRa
{
	public interface IUIContext
	{
		bool IsDisposed { get; }

		NMMap GetCurrentMap();
		NMMapsDoc GetMapsDocument();
		NovaView CurrentView { get; }
		IEditTarget CurrentEditTarget { get; }
		NRichEdit.TextViewEx CurrentTextView { get; }

		event EventHandler CurrentMapChanged;
		event EventHandler CurrentViewChanged;
		event EventHandler CurrentTextViewChanged;
		event EventHandler DocumentChanged;

		void SetStatus(string msg);

		bool FullscreenMode { get; set; }
		event EventHandler FullscreenModeChanged;

		bool Save();
		bool SaveAs();
		void ShowHelp();

		void NewDocument();
		void OpenDocument();
		void CloseActiveMap();
		void Print();
		void PrintPreview();
		void Find();
		void FindAgain();

		Point LastContextMenuShownClientLocation { get; }

		HelperWindowCommand<Navigator> NavigatorWindow { get; }
		HelperWindowCommand<OutlineWindow> OutlineWindow { get; }
		HelperWindowCommand<ImagesWindow> ImagesWindow { get; }
		HelperWindowCommand<FloatingToolWindow> ToolWindow { get; }
		HelperWindowCommand<NMTextWindow> TextWindow { get; }

		event EventHandler<GenericEventArgs<bool>> TutorWindowVisibleChanged;
		bool TutorWindowVisible { get; set; }

		NovaView.ViewMode ViewMode { get; set; }
		event EventHandler ViewModeChanged;

		NovaView.ViewModeLifetime ViewModeLifetime { get; set; }
		event EventHandler ViewModeLifetimeChanged;

		bool RapidFireMode { get; set; }
		event EventHandler RapidFireModeChanged;
	}

	/// <summary>
	/// Implemented by components that are handed an IUIContext; the settable Context lets the
	/// context be assigned or replaced after construction.
	/// </summary>
	public interface IUIContextUser
	{
		IUIContext Context { get; set; }
	}
}
