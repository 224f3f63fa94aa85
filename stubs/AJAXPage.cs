// Stand-in for the AJAX page base class that ScriptManagerHelperAJAXPage looks for by its full
// name; the product itself is not to be had here. It holds only the members that the helper calls.
// A request that carries the field __AJAXPAGECALLBACK (query string or form) is a callback: the
// page runs its normal life cycle, and at the end of the response it writes out what was handed
// to it: each file as a script or stylesheet reference, each script in a script element.
// It is no part of DrameTec.ColorPicker.dll: example/serve builds it into the example site.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace DrameTec
{
    public class oboutAJAXPage : Page
    {
        Dictionary<string, string> scripts = new Dictionary<string, string>();
        Dictionary<string, string> scriptFiles = new Dictionary<string, string>();
        Dictionary<string, string> styleFiles = new Dictionary<string, string>();

        /// <summary>
        /// Gets whether the request is a callback of this page.
        /// </summary>
        public new bool IsCallback
        {
            get { return Request["__AJAXPAGECALLBACK"] != null; }
        }

        public void RegisterScript(string key, string script)
        {
            scripts[key] = script;
        }

        public void RegisterScriptFile(string key, string path)
        {
            scriptFiles[key] = path;
        }

        public void RegisterStyleFile(string key, string path)
        {
            styleFiles[key] = path;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            if (!IsCallback)
            {
                return;
            }
            foreach (string path in styleFiles.Values)
            {
                writer.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HttpUtility.HtmlAttributeEncode(path) + "\" />");
            }
            foreach (string path in scriptFiles.Values)
            {
                writer.Write("<script type=\"text/javascript\" src=\"" + HttpUtility.HtmlAttributeEncode(path) + "\"></script>");
            }
            foreach (string script in scripts.Values)
            {
                writer.Write("<script type=\"text/javascript\">" + script + "</script>");
            }
        }
    }
}
