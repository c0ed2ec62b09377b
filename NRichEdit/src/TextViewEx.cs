/*
 * Runs the base context-menu handling, then opens a new text menu bound to this view at the
 * event's location.
 */
namespace NRichEdit
{
  using ZendeRel.Controls;
  using ZendeRel.Text;

  public class TextViewEx : TextView
  {
    protected override void OnContextMenuEvent(ContextMenuEventArgs cmea)
    {
      base.OnContextMenuEvent(cmea);

      TextMenuItem menu = new TextMenuItem();

      menu.TextView = this;
      menu.Show(this, cmea.ControlLocation);
    }
  }
}
