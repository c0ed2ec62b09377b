using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using MineTro.GUI.WindowSettings;
using MineTro.Utils.Logging;
using NSharedMemory.Utils;
using SyvoRa.Licensing;
using SyvoRa.Preference;
using SyvoRa.Windows;
using ZendeRel.Controls;

namespace SyvoRa
{
	/// <summary>
	/// The start of the program: one instance per session, the licence query, then the document
	/// windows until the last one closes.
	/// </summary>
	public static class Program
	{
		static readonly List<DocumentForm> forms = new List<DocumentForm>();
		static readonly ApplicationContext context = new ApplicationContext();
		static readonly Log appLog = new Log();

		public static Log AppLog
		{
			get { return appLog; }
		}

		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e) { ShowException(e.Exception); };
			AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e) { AppLog.AddException(e.ExceptionObject as Exception); };

			string file = args.Length > 0 ? System.IO.Path.GetFullPath(args[0]) : "";
			SingleApp single;
			try
			{
				single = SingleApp.ByFileAndSession(file);
			}
			catch (AlreadyExistException)
			{
				// The running copy has been handed the file and opens it.
				return;
			}
			using (single)
			{
				// A new language takes effect here, at the next start.
				if (Common.SelectedLanguage != "Default")
					Thread.CurrentThread.CurrentUICulture = new CultureInfo(Common.SelectedLanguage);

				if (LicenseUtil.QueryLicence() == LicenseMode.Unlicensed)
					return;
				SavePreference.ApplyAutosave();

				SplashForm splash = new SplashForm();
				ManualResetEvent splashClosed = new ManualResetEvent(false);
				splash.FormClosed += delegate { splashClosed.Set(); };
				splash.ShowSplash();
				DocumentForm form = new DocumentForm();
				// The splash's thread reads window events too; it ends before the window shows, so
				// it cannot take an event the window's thread waits for.
				splash.HideSplash();
				splashClosed.WaitOne();
				// The window listens to its document once shown (OnLoad): the document comes after.
				form.Show();
				if (file.Length > 0)
					form.OpenDocument(file);
				else
					form.NewDocument();

				single.RemoteCommand += delegate(string command)
				{
					DocumentForm target = DocumentForm.ActiveDocumentForm ?? forms[0];
					if (command.Length > 0)
						target.OpenDocument(command);
					else
						target.NewDocument();
				};
				single.StartGUIListen();
				MineTro.Datas.NMObject.GroupsByEvent = true;
				Application.Run(context);
			}
		}

		static void ShowException(Exception ex)
		{
			AppLog.AddException(ex);
			using (NMExceptionBox box = new NMExceptionBox())
			{
				box.Exception = ex;
				box.ShowDialog();
			}
		}

		/// <summary>
		/// Adds a window to the open documents (once); it leaves them when it is disposed, and the
		/// program ends with the last one.
		/// </summary>
		public static void Register(DocumentForm form)
		{
			if (forms.Contains(form))
				return;
			forms.Add(form);
			form.Disposed += delegate
			{
				forms.Remove(form);
				if (forms.Count == 0)
					context.ExitThread();
			};
		}

		public static IEnumerable<DocumentForm> GetForms()
		{
			return forms.ToArray();
		}

		/// <summary>
		/// Closes every window; each one may ask to save, and a cancel there ends the quit.
		/// </summary>
		public static void Quit()
		{
			foreach (DocumentForm form in GetForms())
			{
				form.Close();
				if (!form.IsDisposed)
					return;
			}
		}

		/// <summary>
		/// The program's log: entries of the shared log file, indented by group.
		/// </summary>
		public class Log
		{
			int depth;

			public void BeginGroup()
			{
				depth++;
			}

			public void BeginGroup(string name)
			{
				AddInformation(name);
				BeginGroup();
			}

			public void EndGroup()
			{
				if (depth > 0)
					depth--;
			}

			public void AddInformation(string text)
			{
				Logger.Shared.Log(LogSeverity.Information, new string(' ', 2 * depth) + text);
			}

			public void AddException(Exception ex)
			{
				Logger.Shared.Log(LogSeverity.Error, ex);
			}
		}
	}
}
