/*
 * Holds per-user colour settings, a colour-picker tab and custom colours in one lazily loaded
 * shared instance that is written back to a settings file when values change. Every persisting
 * setter goes through Save, which writes only while the change level is zero; StartChanging and
 * EndChanging raise and lower that level around batches of updates. Changes to the scheme, the
 * modify flag or the modify colour also drop the cached Office2007ColorTable and raise
 * ColorSettingsChanged, so DefaultColorTable is rebuilt on the next read. Custom colours are
 * stored as ARGB integers and converted to Color values on each read.
 */
using System; 
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using MineTro.Utils;
using ZendeRel.Controls;
using ZendeRel.Utils;

namespace ZendeRel
{

    public class ControlUserSettings:ICustomColorsProvider
    {
        private const string _fileName= "ControlUserSettings.xml";

        private static ControlUserSettings settings;
        /// <summary>
        /// Starts nonzero so a new instance does not save; Instance sets it to zero after loading
        /// or creating the shared object.
        /// </summary>
        private int _changeLevel =  128;
        private int _colorPickerSelectedTab;
        private int[] _customColorsData;
        private EventHandler<EventArgs> CustomColorsChanged_engaged;
        private eOffice2007ColorScheme _colorScheme;
        private bool _modifyScheme;
        private int _modifyColorArgb;
        private EventHandler ColorSchemeChanged_engaged;

        /// <summary>
        /// Kept out of serialization that honours NonSerialized; it is rebuilt on demand from the
        /// stored scheme settings.
        /// </summary>
        [NonSerialized]
        private Office2007ColorTable _defaultColorTable;

        
        public static ControlUserSettings Instance
        {
            get
            {
                // Locking makes concurrent first reads load or create only one instance.
                lock(typeof(ControlUserSettings))
                {
                    if(settings==null)
                    {
                        if(!SettingsWriter.TryLoad(_fileName, out settings))
                        {
                            settings = new ControlUserSettings();
                        }
                        settings._changeLevel = 0;
                    }
                    return settings;
                }
            }
        }

        private void Save()
        {
            // While StartChanging calls outnumber EndChanging calls nothing is written; reaching
            // zero again does not write by itself, the next change does.
            if(_changeLevel==0)
            {
                SettingsWriter.Save(_fileName,this);
            }
        }
        public void StartChanging()
        {
            _changeLevel++;
        }

        public void EndChanging()
        {
            if(_changeLevel<1)
            {
                // Thrown for an EndChanging with no matching StartChanging, which keeps the level
                // from going negative.
                throw new InvalidProgramException();
            }
            _changeLevel--;
        }

        public int ColorPickerSelectedTab
        {
            get { return _colorPickerSelectedTab; }
            set
            {
                if(_colorPickerSelectedTab!=value)
                {
                    _colorPickerSelectedTab = value;
                    Save();
                }
            }
        }

       
        /// <summary>
        /// Reads and replaces the stored array directly, with no save and no CustomColorsChanged
        /// event.
        /// </summary>
        public int[] CustomColorsArgb
        {
            get { return _customColorsData; }
            set { _customColorsData = value; }
        }

        public Color[] CustomColors
        {
            get
            {
                return LoadCustomColorsFromCustomColorsArgbData();
            }
            set
            {
                Save2CustomColorArgbData( value);
                // The event is raised even when the save was skipped because the level was nonzero
                // or the value was null.
                if(CustomColorsChanged_engaged!=null)
                    CustomColorsChanged_engaged.Invoke(this, EventArgs.Empty);
            }
        }

        private void Save2CustomColorArgbData( Color[] value)
        {
            if (_changeLevel == 0 && value != null)
            {
                var colorsData = new List<int>();
                foreach (var color in value)
                {
                    colorsData.Add(color.ToArgb());
                }

                _customColorsData = colorsData.ToArray();
                Save();
            }
        }

        private Color[] LoadCustomColorsFromCustomColorsArgbData()
        {
            if (_customColorsData == null)
                return null;

            var colors=new List<Color>(_customColorsData.Length);
            Color clrFromArgb;
            foreach (var argb in _customColorsData)
            {
                // A stored 0 is read as White rather than transparent black; -16777216 gives
                // opaque black.
                clrFromArgb = argb == 0 ? Color.White : Color.FromArgb(argb);
                
                if (clrFromArgb == Color.Empty)
                    clrFromArgb=Color.White;

                colors.Add(clrFromArgb); 
            }

            return colors.ToArray();
        }

        #region public event CustomColorsChanged
        public event EventHandler<EventArgs> CustomColorsChanged
        {

            add { CustomColorsChanged_engaged += value; }
            remove { CustomColorsChanged_engaged -= value; }


        }
        #endregion
 
        #region public event ColorSettingsChanged

        public eOffice2007ColorScheme ColorScheme
        {
            get { return _colorScheme; }
            set
            {
                if(_colorScheme!=value)
                {
                    _colorScheme = value;
                    OnColorSettingsChanged();
                }
            }
        }

        public bool ModifyScheme
        {
            get { return _modifyScheme; }
            set
            {
                if(_modifyScheme!=value)
                {
                    _modifyScheme = value;
                    OnColorSettingsChanged();
                }
            }
        }

        public int ModifyColorArgb
        {
            get { return _modifyColorArgb; }
            set
            {
                if(_modifyColorArgb!=value)
                {
                    _modifyColorArgb= value;
                    OnColorSettingsChanged();
                }
            }
        }

        public Color ModifyColor
        {
            get
            {
                // Color.FromArgb gives an unnamed colour, so a colour set as a named one reads
                // back with the same ARGB but not the same name.
                return Color.FromArgb( _modifyColorArgb);
            }
            set
            {
                // Ignored while a change level is open, so the colour is not stored at all in that
                // case.
                if (_changeLevel == 0)
                {
                    ModifyColorArgb = value.ToArgb();
                }
            }
        }


        protected virtual void OnColorSettingsChanged()
        {
            Save();
            // Clearing the cache before raising the event lets handlers that read
            // DefaultColorTable get a table built from the new values.
            this._defaultColorTable = null;

            if(ColorSchemeChanged_engaged!=null)
                ColorSchemeChanged_engaged.Invoke(this,EventArgs.Empty);
        }

        public event EventHandler ColorSettingsChanged
        {

            add { ColorSchemeChanged_engaged += value; }
            remove { ColorSchemeChanged_engaged -= value; }


        }
        #endregion


        public Office2007ColorTable DefaultColorTable
        {
            get
            {
                // Built once and reused until a colour setting changes. With ModifyScheme it is
                // built from ColorScheme and ModifyColor, otherwise from ColorScheme alone.
                if (_defaultColorTable == null)
                {
                    if(ModifyScheme)
                    {
                        _defaultColorTable=new Office2007ColorTable(ColorScheme,ModifyColor);

                    }
                    else
                    { 
                        _defaultColorTable=new Office2007ColorTable(ColorScheme);
                    }
                }
                return _defaultColorTable;
            }
        }

        public Color DefaultContainerBackgroundColor
        {
            get { return DefaultColorTable.ItemGroup.TopBackground.Start; }
        }
         
        public LinearGradientColorTable DefaultContainerBackgroundGradient
        {
            get { return DefaultColorTable.ItemGroup.TopBackground; }
        }

        public void ApplyColorScheme(Form form)
        {
            // Makes the same choice as DefaultColorTable, passing ModifyColor only when
            // ModifyScheme is set.
            if (ModifyScheme)
            {
                RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(form, ColorScheme, ModifyColor);
                return;
            }
            RibbonPredefinedColorSchemes.ChangeOffice2007ColorTable(form, ColorScheme);
        }
    }
}
