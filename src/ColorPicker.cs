using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

[assembly: WebResource("DrameTec.ColorPicker.ColorPicker.js", "text/javascript")]

namespace DrameTec.ColorPicker
{
    /// <summary>
    /// Represents a color picker: a button that opens a palette of the web-safe colors and the
    /// custom colors, writes the picked color into a target control and posts it back.
    /// </summary>
    [ParseChildren(false), PersistChildren(true)]
    public class ColorPicker : Control, IPostBackDataHandler
    {
        #region Properties

        /// <summary>
        /// Custom colors shown in the palette after the standard ones. The collection is not
        /// kept in ViewState: CustomColors controls fill it anew on each request.
        /// </summary>
        public CustomColorsCollection CustomColors
        {
            get
            {
                if (_CustomColors == null)
                {
                    _CustomColors = new CustomColorsCollection();
                }
                return _CustomColors;
            }
        }

        private CustomColorsCollection _CustomColors;

        string _Color = string.Empty;
        /// <summary>
        /// Gets or sets the color selected in the picker (Example: "#FF0000").
        /// </summary>
        [System.ComponentModel.Category("Appearance"),
        System.ComponentModel.DefaultValue(typeof(string), "Empty"),
        System.ComponentModel.Description("The color selected in the picker")]
        public string Color
        {
            get
            {
                if (ViewState["Color"] == null)
                    ViewState["Color"] = _Color;
                return (string)ViewState["Color"];
            }
            set
            {
                _Color = value;
                ViewState["Color"] = _Color;
            }
        }

        string _TargetId = string.Empty;
        /// <summary>
        /// Gets or sets the ID of the control that receives the picked color: an input gets it as
        /// its value, any other element as its background color.
        /// </summary>
        [System.ComponentModel.Category("Behavior"),
        System.ComponentModel.DefaultValue(typeof(string), "Empty"),
        System.ComponentModel.Description("The target control Id that receives the picked color")]
        public string TargetId
        {
            get
            {
                if (ViewState["TargetId"] == null)
                    ViewState["TargetId"] = _TargetId;
                return (string)ViewState["TargetId"];
            }
            set
            {
                _TargetId = value;
                ViewState["TargetId"] = _TargetId;
            }
        }

        bool _AutoPostBack = false;
        /// <summary>
        /// Gets or sets whether picking a color submits the form.
        /// </summary>
        [System.ComponentModel.Category("Behavior"),
        System.ComponentModel.DefaultValue(false),
        System.ComponentModel.Description("Picking a color submits the form")]
        public bool AutoPostBack
        {
            get
            {
                if (ViewState["AutoPostBack"] == null)
                    ViewState["AutoPostBack"] = _AutoPostBack;
                return (bool)ViewState["AutoPostBack"];
            }
            set
            {
                _AutoPostBack = value;
                ViewState["AutoPostBack"] = _AutoPostBack;
            }
        }

        VerticalPositionType _VerticalPosition = VerticalPositionType.bottom;
        /// <summary>
        /// Gets or sets where the palette opens against the picker's button: above it, centred
        /// on it or below it.
        /// </summary>
        [System.ComponentModel.Category("Appearance"),
        System.ComponentModel.DefaultValue(VerticalPositionType.bottom),
        System.ComponentModel.Description("Vertical position of the palette")]
        public VerticalPositionType VerticalPosition
        {
            get
            {
                if (ViewState["VerticalPosition"] == null)
                    ViewState["VerticalPosition"] = _VerticalPosition;
                return (VerticalPositionType)ViewState["VerticalPosition"];
            }
            set
            {
                _VerticalPosition = value;
                ViewState["VerticalPosition"] = _VerticalPosition;
            }
        }

        HorizontalPositionType _HorizontalPosition = HorizontalPositionType.left;
        /// <summary>
        /// Gets or sets where the palette opens against the picker's button: its left edge on the
        /// button's left edge, centred, or its right edge on the button's right edge.
        /// </summary>
        [System.ComponentModel.Category("Appearance"),
        System.ComponentModel.DefaultValue(HorizontalPositionType.left),
        System.ComponentModel.Description("Horizontal position of the palette")]
        public HorizontalPositionType HorizontalPosition
        {
            get
            {
                if (ViewState["HorizontalPosition"] == null)
                    ViewState["HorizontalPosition"] = _HorizontalPosition;
                return (HorizontalPositionType)ViewState["HorizontalPosition"];
            }
            set
            {
                _HorizontalPosition = value;
                ViewState["HorizontalPosition"] = _HorizontalPosition;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs after a postback whose posted color differs from Color.
        /// </summary>
        public event ColorPostBackEventHandler ColorPostBack;

        string _PostedColor;

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            _PostedColor = postCollection[postDataKey];
            return _PostedColor != null && _PostedColor != Color;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            // The handler may change e.Color, and Color takes what it leaves there.
            ColorPostBackEventArgs e = new ColorPostBackEventArgs(Color, _PostedColor);
            if (ColorPostBack != null)
            {
                ColorPostBack(this, e);
            }
            Color = e.Color;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Control target = ScriptManagerHelper.LocateControl(this.NamingContainer, TargetId);
            string script = "<script type=\"text/javascript\">DrameTecColorPicker.init('" + ClientID + "', '"
                + (target == null ? "" : target.ClientID) + "', '" + VerticalPosition + "', '" + HorizontalPosition + "', "
                + (AutoPostBack ? "function () { " + Page.ClientScript.GetPostBackEventReference(this, "") + "; }" : "null")
                + ");</script>";
            string key = "DrameTec.ColorPicker." + ClientID;
            ScriptManagerHelperAJAXPage ajaxPage = new ScriptManagerHelperAJAXPage(this);
            if (ajaxPage.IsCallback)
            {
                ajaxPage.RegisterScriptFile(this, "DrameTec.ColorPicker.js", Page.ClientScript.GetWebResourceUrl(GetType(), "DrameTec.ColorPicker.ColorPicker.js"));
                ajaxPage.RegisterScript(this, key, script);
            }
            else
            {
                ScriptManagerHelper helper = new ScriptManagerHelper(this);
                helper.RegisterClientScriptResource("DrameTec.ColorPicker.ColorPicker.js");
                helper.RegisterStartupScript(key, script);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The palette is written here, after the CustomColors controls have added their
            // colors in their own PreRender.
            writer.Write("<div id=\"" + ClientID + "\" style=\"display:inline-block;position:relative\">");
            writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" id=\"" + ClientID + "_value\" value=\"" + HttpUtility.HtmlAttributeEncode(Color) + "\" />");
            writer.Write("<button type=\"button\" id=\"" + ClientID + "_button\" style=\"width:24px;height:18px;background-color:" + HttpUtility.HtmlAttributeEncode(Color) + "\"></button>");
            writer.Write("<div id=\"" + ClientID + "_palette\" style=\"display:none;position:absolute;z-index:1000;width:216px;padding:2px;line-height:0;background:#FFFFFF;border:1px solid #808080\">");
            string[] steps = { "00", "33", "66", "99", "CC", "FF" };
            foreach (string r in steps)
            {
                foreach (string g in steps)
                {
                    foreach (string b in steps)
                    {
                        RenderSwatch(writer, "#" + r + g + b, "#" + r + g + b);
                    }
                }
            }
            for (int i = 0; i < CustomColors.Count; i++)
            {
                RenderSwatch(writer, CustomColors[i].Value, CustomColors[i].Title);
            }
            writer.Write("</div>");
            RenderChildren(writer);
            writer.Write("</div>");
        }

        static void RenderSwatch(HtmlTextWriter writer, string color, string title)
        {
            color = HttpUtility.HtmlAttributeEncode(color);
            writer.Write("<span data-color=\"" + color + "\" title=\"" + HttpUtility.HtmlAttributeEncode(title)
                + "\" style=\"display:inline-block;width:12px;height:12px;cursor:pointer;background-color:" + color + "\"></span>");
        }

        #endregion
    }
}
