using System;
using System.Web;
using System.Web.UI;
using global::System.Reflection;


namespace DrameTec.ColorPicker
{
    /// <summary>
    /// A class used internally by controls to hand their scripts to pages built on the AJAX page base.
    /// </summary>
    internal class ScriptManagerHelperAJAXPage
    {        
        Type pageType;
        object ajaxPage;
        bool isAJAXPage;
        bool isCallback;

        /// <summary>
        /// Gets a Boolean value indicating whether the page is using
        /// oboutAJAXPage base.
        /// </summary>
        public bool IsAJAXPage
        {
            get { return isAJAXPage; }
        }
        /// <summary>
        /// Gets a Boolean value indicating if call is callback
        /// </summary>
        public bool IsCallback
        {
            get { return isCallback; }
        }
        
        /// <summary>
        /// Initializes a new instance of the ScriptManagerHelperAJAXPage class
        /// </summary>
        /// <param name="control"></param>
        public ScriptManagerHelperAJAXPage(Control control)
        {
            if (control.Page == null)
            {
                return;
            }
            //get the type of Control.Page
            pageType = control.Page.GetType();

            // This walks up the page's base types until it reaches System.Web.UI.Page. A page type
            // that does not derive from Page would run out of base types and fail with
            // NullReferenceException on the FullName read.
            while (pageType.FullName != "System.Web.UI.Page")
            {
                if (pageType.FullName == "DrameTec.oboutAJAXPage")
                {
                    isAJAXPage = true;
                    ajaxPage = control.Page;

                    // pageType is reset to the runtime page type, so the methods called below are
                    // looked up on the most derived class.
                    pageType = ajaxPage.GetType();


                    // Match all functions that are Public and Instance.  We don't care
                    // about Static Functions.
                    BindingFlags flags =
                        BindingFlags.IgnoreCase |
                        BindingFlags.Instance |
                        BindingFlags.Public;
                    PropertyInfo myTypeProperty;

                    myTypeProperty = pageType.GetProperty("IsCallback", flags);
                    try
                    {
                        if (myTypeProperty != null)
                        {
                            // Errors from the property getter are swallowed, and isCallback then
                            // stays false.
                            isCallback = (bool)myTypeProperty.GetValue(ajaxPage, null);
                        }
                    }
                    catch
                    { 
                    
                    }
                    break;
                }
                pageType = pageType.BaseType;
            }
        }

        public void RegisterScript(Control control, string ScriptKey, string Script)
        {

            // Opening and closing script tags are stripped, whatever attributes they carry, so the
            // page base receives bare script text. The match ignores case.
            string modifiedScript = System.Text.RegularExpressions.Regex.Replace(Script, @"<[/]*script([^>])*>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            //aici facem remove la <script language="javascript"> si la <script>
            
            if (IsAJAXPage)
            {
                // On pages that do not use the AJAX page base, this and the other Register methods
                // do nothing.
                pageType.GetMethod("RegisterScript",
                    new Type[2] {
                        typeof(string),
                        typeof(string)                       
                    }).Invoke(ajaxPage,
                    new object[2] { ScriptKey, modifiedScript });
            }
        }
        public void RegisterScriptFile(Control control, string ScriptFileKey, string ScriptFilePath)
        {
            if (IsAJAXPage)
            {
                pageType.GetMethod("RegisterScriptFile",
                    new Type[2] {
                        typeof(string),
                        typeof(string)                       
                    }).Invoke(ajaxPage,
                    new object[2] { ScriptFileKey, ScriptFilePath });
            }
        }
        public void RegisterStyleFile(Control control, string StyleFileKey, string StyleFilePath)
        {
            if (IsAJAXPage)
            {
                pageType.GetMethod("RegisterStyleFile",
                    new Type[2] {
                        typeof(string),
                        typeof(string)                       
                    }).Invoke(ajaxPage,
                    new object[2] { StyleFileKey, StyleFilePath });
            }
        }
    }
}
