/*
 * Keeps one configured SuperTooltip, reachable through Shared, and attaches tooltip text to
 * components. Its defaults are yellow, not placed below the control and with no minimum size.
 * SetDefaultToolTip builds a SuperTooltipInfo from body, header and footer text using the current
 * default colour.
 */
using System.ComponentModel;
using System.Drawing;
using DevComponents.DotNetBar;
using MineTro.Utils;
 
namespace ZendeRel
{
    public class ToolTipManager
    { 
        private SuperTooltip _toolTip; 

        public ToolTipManager( )
        {
              _toolTip=new SuperTooltip();
              _toolTip.DefaultTooltipSettings = new SuperTooltipInfo();
              _toolTip.DefaultTooltipSettings.Color = eTooltipColor.Yellow;
              _toolTip.PositionBelowControl = false;
              _toolTip.MinimumTooltipSize=new Size(0,0);
        }

        public static ToolTipManager Shared
        { get { return Singleton<ToolTipManager>.Instance; } }

        public SuperTooltip ToolTip
        { get { return _toolTip; } }

        public void SetToolTip(IComponent component, SuperTooltipInfo info)
        {
            _toolTip.SetSuperTooltip(component,info);
        }

        public void SetDefaultToolTip(IComponent component, string content)
        {
            // Missing header and footer become empty strings rather than null.
            SetDefaultToolTip(component, content, "", "");
        }
        public void SetDefaultToolTip(IComponent component, string content, string header)
        {
            SetDefaultToolTip(component, content, header,"");
        }

        public void SetDefaultToolTip(IComponent component, string content, string header, string footer)
        {
            SuperTooltipInfo info = new SuperTooltipInfo();
            info.BodyText = content;
            info.HeaderText=header;
            info.FooterText=footer;
            // Reads the colour at call time, so changing DefaultTooltipSettings later affects only
            // tooltips set afterwards.
            info.Color=ToolTip.DefaultTooltipSettings.Color; 
             
            SetToolTip(component, info); 
        }
    }
}
