/*
 * Holds a list of CustomColor entries, declared as inner markup, and hands them to a ColorPicker
 * at PreRender. The target picker is found by PickerId through a recursive search from the naming
 * container, or else is the parent when the parent's type is the ColorPicker. PickerId is kept in
 * ViewState, but the collection is not stored there. In the designer the control renders a
 * placeholder; at run time it writes no markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Drawing;

namespace DrameTec.ColorPicker
{
	/// <summary>
	/// Represents a Custom Colors control.
	/// </summary>
    [ToolboxBitmap(typeof(ColorPicker), "CustomColors.bmp"), ParseChildren(true), PersistChildren(false)]
	public class CustomColors : Control 
	{


        #region Properties

        string _PickerId = string.Empty;
        /// <summary>
        /// Gets or sets the picker control that contains this control..
        /// </summary>
        [System.ComponentModel.Category("Behavior"),
        System.ComponentModel.DefaultValue(typeof(string), "Empty"),
        System.ComponentModel.Description("The target control Id attached to the Picker")]
        public string PickerId
        {
            get
            {
                // On the first read with no stored entry, the field's value (empty by default) is
                // copied into ViewState, so later reads come from ViewState.
                if (ViewState["PickerId"] == null)
                    ViewState["PickerId"] = _PickerId;
                return (string)ViewState["PickerId"];
            }
            set
            {
                _PickerId = value;
                ViewState["PickerId"] = _PickerId;
            }
        }


        /// <summary>
        /// Custom colors collection.
        /// </summary>
        [System.ComponentModel.NotifyParentProperty(true), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content), System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)
        , System.ComponentModel.Description("Custom colors collection"),System.ComponentModel.Browsable(true)]
        public CustomColorsCollection Collection
        {
            get
            {
                // The collection is created on first access, so Count is zero and not null when no
                // colors were declared.
                if (_Collection == null)
                {
                    _Collection = new CustomColorsCollection();
                }
                return _Collection;
            }
        }

        private CustomColorsCollection _Collection;

        #endregion

        #region Events
        /// <summary>
        /// A missing Context is treated as design time, a sited control reports its site's
        /// DesignMode, and any exception during the check also counts as design time.
        /// </summary>
        protected bool Design()
        {
            try
            {
                if (this.Context == null)
                {
                    return true;
                }
                else if (this.Site != null)
                {
                    return this.Site.DesignMode;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return true;
            }
        }
        protected override void OnPreRender(EventArgs e)
        {
            if (!Design())
            {
                Control picker = null;
                // A non-empty PickerId wins over the parent check; the search returns the first
                // control with that ID, depth first.
                if (PickerId != "")
                {
                    picker = ScriptManagerHelper.LocateControl(this.NamingContainer, PickerId);
                }
                else if (this.Parent.GetType().FullName == "DrameTec.ColorPicker.ColorPicker")
                {
                    picker = this.Parent;
                }

                // With no picker found or an empty list, nothing is added.
                if (picker != null && Collection.Count > 0)
                {
                    for (int i = 0; i < Collection.Count; i++)
                    {
                        ((ColorPicker)picker).CustomColors.Add(Collection[i]);
                    }
                }
            }
        }
        protected override void Render(HtmlTextWriter writer)
        {
            if (Design())
            {
                // Only the designer gets output; at run time nothing is written.
                writer.Write("<div>[Custom colors]</div>");
            }
        }
        #endregion
    }
}
