using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Globalization;

namespace DrameTec.ColorPicker
{

    /// <summary>
    /// Represents a custom color with an optional title.
    /// </summary>
    public class CustomColor
    {
        private Color _DesignValue = Color.Black;
        private string _Value = "";
        private string _Title = "";


        [Editor(typeof(ColorEditor), typeof(UITypeEditor)), DefaultValue(typeof(Color), "Black"), Category("Appearance"), Description("Custom color"), NotifyParentProperty(true), DesignOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), TypeConverter(typeof(ColorConverter))]
        public Color DesignValue
        {
            get
            {
                return _DesignValue;
            }
            set
            {
                _DesignValue = value;
                // Only the RGB bytes are written, as two upper-case hex digits each, so alpha is
                // dropped. For example, Color.FromArgb(255, 10, 200, 0) gives "#0AC800".
                _Value = "#" + _DesignValue.R.ToString("X2") + _DesignValue.G.ToString("X2") + _DesignValue.B.ToString("X2");
            }
        }
        /// <summary>
        /// Gets or sets custom color (Example: "#FF0000"). This property is always the last value selected by the user.
        /// </summary>
        [Description("Custom color"), DefaultValue("#000000"), NotifyParentProperty(true), Browsable(false)]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                string tmpColor = value;
                _Value = tmpColor;
                // Only strings that start with '#' are parsed, and anything else is stored as
                // given without touching the Color. An empty string makes IndexOf return -1, so
                // the CustomColor() constructor leaves the Color as Black and the text empty.
                if (tmpColor.IndexOf('#') == 0 && tmpColor.ToLower() != "transparent")
                {
                    try
                    {
                        tmpColor = tmpColor.Substring(1);
                        // A six-digit value such as "FF0000" parses to 0x00FF0000 and is made
                        // opaque; eight digits carry their own alpha. Text that fails to parse or
                        // overflows throws here, leaving the raw input in _Value and the previous
                        // Color in place.
                        uint iColor = uint.Parse(tmpColor, NumberStyles.HexNumber);
                        _DesignValue = Color.FromArgb((int)(tmpColor.Length > 6 ? iColor : iColor | 0xFF000000));
                        // This stores the text without the leading '#' and then adds a single '#'
                        // back, so the case of the hex digits is kept as the caller typed it.
                        _Value = "#" + tmpColor;
                        //detect web colors
                        KnownColor[] knownColors = (KnownColor[])Enum.GetValues(typeof(KnownColor));
                        // The first non-system KnownColor whose ARGB matches replaces the parsed
                        // Color, so it carries a name. Enum order decides which colour wins when
                        // several names share one ARGB value.
                        for (int i = 0; i < knownColors.Length; i++)
                        {
                            Color knownColor = Color.FromKnownColor(knownColors[i]);
                            if (!knownColor.IsSystemColor && knownColor.ToArgb() == _DesignValue.ToArgb())
                            {
                                _DesignValue = knownColor;
                                break;
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Gets or sets the title of the custom color.
        /// If not explicitly set, returns the hex value of the custom color.
        /// </summary>
        /// <value>The title.</value>
        [DefaultValue(""), Description("Title of custom color"), NotifyParentProperty(true)]
        public string Title
        {
            get
            {
                // An empty title falls back to the current hex text, so a title cleared after
                // construction shows the value instead.
                if (_Title == "")
                {
                    return _Value;
                }
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }



        public CustomColor()
        {
            Value = "";
            Title = "";
        }

        public CustomColor(string value, string title)
        {
            Value = value;
            Title = title;
        }
        public CustomColor(string value)
        {
            Value = value;
            // With only one argument, the title is a copy of the input string rather than the
            // normalised hex text.
            Title = value;
        }

    }
}
