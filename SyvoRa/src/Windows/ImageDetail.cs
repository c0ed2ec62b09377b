using System;
using System.Windows.Forms;
using MineTro.GUI;

namespace SyvoRa.Windows
{
	/// <summary>
	/// The graphics library: the pictures of the library archives and of the user's image folders,
	/// searchable, read again whenever the library manager reloads them.
	/// </summary>
	public class ImageDetail : ImageGallery
	{
		public ImageDetail()
		{
			DragType = NMDataTypes.NamedImageData;
			MasterCollection = ImageLibraryManager.GetSimpleModel(MsgStr.NodeLoadingMessage);
			ImageLibraryManager.Manager.ThreadReloaded += HReloaded;
			Disposed += delegate { ImageLibraryManager.Manager.ThreadReloaded -= HReloaded; };
			HandleCreated += delegate { Reload(); };
			Reload();
		}

		/// <summary>
		/// The manager raises this on its loading thread.
		/// </summary>
		void HReloaded(object sender, EventArgs e)
		{
			if (IsHandleCreated && !IsDisposed)
				BeginInvoke(new MethodInvoker(Reload));
		}

		void Reload()
		{
			MasterCollection = ImageLibraryManager.Manager.GetAllImages();
		}
	}
}
