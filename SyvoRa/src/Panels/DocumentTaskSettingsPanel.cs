/*
 * Shows the maps document's resource list beside an editor for the selected resource, and adds or
 * removes resources in that document. Selecting a list item passes its wrapper to the editor, and
 * editing a name refreshes that list row. After each add or remove, the list is reloaded from the
 * document.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MineTro.Datas;
using MineTro.GUI;
using MineTro.Utils;
using GNUstep.Foundation;

namespace SyvoRa.Panels
{
    public partial class DocumentTaskSettingsPanel : BasePanel
    {
        /// <summary>
        /// Created in code rather than by the designer, and docked into panelListPlaceholder by the
        /// constructor.
        /// </summary>
        private ResourcesListControl listControl = new ResourcesListControl();
        public DocumentTaskSettingsPanel(IUIContext context)
            : base(context)
        {
            InitializeComponent();
            NMResource r = new NMResource();
            r.Init();
            resourceEditControl1.SetResource(new NMResourceWrapper(r));
            listControl.LoadDataFromDocument(context.GetMapsDocument());
            panelListPlaceholder.Controls.Add(listControl);
            listControl.Dock = DockStyle.Fill;
            // Moves the list to the front of the z-order, so Fill docking takes only the space
            // left above the bottom-docked button bar.
            listControl.BringToFront();
            listControl.SelectedItemChanged += new EventHandler<GenericEventArgs<NMResourceWrapper>>(listControl_SelectedItemChanged);
            // Keeps the list row's text in step while the editor renames the selected resource.
            resourceEditControl1.NameChanged += delegate { listControl.RefreshSelectedItem(); };
            resourceEditControl1.SetResource(null);
            documentTaskCheckboxControl1.SetContext(context);
        }

        private void listControl_SelectedItemChanged(object sender, GenericEventArgs<NMResourceWrapper> e)
        {
            resourceEditControl1.SetResource(e.Value);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            var mapsDoc = Context.GetMapsDocument();
            if (mapsDoc != null)
            {
                var newItem = new NMResource();
                // The default name counts the existing resources plus one; with 3 resources, the
                // new one is named "Resource 4".
                newItem.InitWithResourceNameUndoManager(string.Format("Resource {0}",(mapsDoc.Resources().Count()+1).ToString()), mapsDoc.UndoManager());
                // An index equal to the current count appends the resource at the end.
                mapsDoc.InsertObjectInResourcesAtIndex(newItem, mapsDoc.Resources().Count());
                listControl.LoadDataFromDocument(mapsDoc);
                
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            var mapsDoc = Context.GetMapsDocument();
            if (mapsDoc != null)
            {
                // Remove does nothing when no list item is selected.
                if (listControl.SelectedItem == null)
                    return;
                if (mapsDoc.Resources().ContainsObject(listControl.SelectedItem))
                {
                    mapsDoc.RemoveObjectFromResourcesAtIndex(mapsDoc.Resources().IndexOfObject(listControl.SelectedItem));
                    // Clears the editor before reloading the list, so it does not keep showing the
                    // resource just removed.
                    resourceEditControl1.SetResource(null);
                    listControl.LoadDataFromDocument(mapsDoc);
                    
                }
            }
        }

    }
}
