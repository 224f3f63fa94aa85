using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using global::System.Reflection;

namespace DrameTec.ColorPicker
{
    /// <summary>
    /// A class used internally by controls to support
    /// both AJAX enabled and non AJAX enabled pages.  This is the same
    /// signatures as the ASP.NET AJAX <see cref="ScriptManager">ScriptManager</see>.
    /// <para>
    /// The purpose of this wrapper is to successfully call ScriptManager methods when
    /// we are on an AJAX enabled page without creating a reference to ASP.NET AJAX.
    /// This wrapper checks to see if it a) has access to the Context, b) the ScriptManager
    /// is in the right place and c) is AJAX enabled.  If the ScriptManager cannot be accessed,
    /// this wrapper will just use ASP.NET methods to accomplish the same purpose.
    /// </para>
    /// <para>
    /// To access methods using this wrapper, just create an instance of this wrapper by
    /// calling <example>ScriptManagerHelper helper = new ScriptManagerHelper(this);</example>.
    /// This will return an instance of the wrapper that you can use.
    /// </para>
    /// </summary>
    internal class ScriptManagerHelper
    {
        bool hasPage;
        Type smType;
        object AjaxSM;
        bool isAjax;
        Control control;
        bool isInAsyncPostBack;

        /// <summary>
        /// Gets a Boolean value indicating whether the page is using
        /// a ScriptManager and the ScriptManager is enabled for AJAX.
        /// </summary>
        public bool IsAjax
        {
            get { return isAjax; }
        }
        /// <summary>
        /// Gets a Boolean value indicating if a Partial Page Postback is pending.
        /// </summary>
        public bool IsInAsyncPostBack
        {
            get { return isInAsyncPostBack; }
        }

        /// <summary>
        ///  Initializes a new instance of the ScriptManagerHelper class
        /// </summary>
        /// <param name="control"></param>
        public ScriptManagerHelper(Control control)
        {
            // The control is stored before the Page check so that a helper built without a page
            // still has a control, while hasPage stays false and every registration call does
            // nothing.
            this.control = control;
            if (control.Page == null)
            {
                return;
            }
            hasPage = true;
            // Find the first instance of ScriptManager that is found in the collection.
            // There can only be one ScriptManager on a page.  This mimics the internal
            // FindScriptManager(HttpContext) function of ScriptManager.
            IDictionaryEnumerator myEnumerator = control.Page.Items.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                // This matches by key substring against Page.Items, covering both the older
                // Microsoft.Web namespace and the System.Web namespace without referencing either
                // assembly. The first matching entry wins.
                if (myEnumerator.Key.ToString().IndexOf("Microsoft.Web.UI.ScriptManager") >= 0 ||
                 myEnumerator.Key.ToString().IndexOf("System.Web.UI.ScriptManager") >= 0)
                {
                    //instance of AjaxSM
                    isAjax = true;
                    AjaxSM = myEnumerator.Value;

                    smType = AjaxSM.GetType();

                    // Check if the SM is a ToolkitScriptManager instance
                    if (smType.FullName == "AjaxControlToolkit.ToolkitScriptManager")
                    {
                        // Method lookups target the base ScriptManager type, so the reflected
                        // signatures below resolve against ScriptManager and not against the
                        // subclass.
                        smType = smType.BaseType;
                    }

                    // Match all functions that are Public and Instance.  We don't care
                    // about Static Functions.
                    BindingFlags flags =
                        BindingFlags.IgnoreCase |
                        BindingFlags.Instance |
                        BindingFlags.Public;
                    PropertyInfo myTypeProperty;

                    myTypeProperty = smType.GetProperty("IsInAsyncPostBack", flags);
                    if (myTypeProperty != null)
                    {
                        // The property is read only once, here, so IsInAsyncPostBack reflects the
                        // state at the moment the helper is built.
                        isInAsyncPostBack = (bool)myTypeProperty.GetValue(AjaxSM, null);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Registers a client-side script that includes the script's URL at the end of the Web page.
        /// </summary>
        /// <overloads>
        ///<summary>
        /// Registers a client-side script with a script manager that AJAX enables the Web page
        ///</summary>
        ///</overloads>
        /// <param name="key">The key to identify the script.</param>
        /// <param name="url">The URI of the script.</param>
        public void RegisterClientScriptInclude(string key, string url)
        {
            if (isAjax)
            {
                // GetMethod returns null if no overload matches this exact signature, and Invoke
                // would then throw NullReferenceException. Any exception raised inside the invoked
                // method comes back wrapped in TargetInvocationException.
                smType.GetMethod("RegisterClientScriptInclude",
                    new Type[4] {
                        typeof(Control),
                        typeof(Type),
                        typeof(string),
                        typeof(string)
                    }).Invoke(AjaxSM,
                    new object[4] { control, control.GetType(), key, url });
            }
            else
            {
                // This branch also serves pages without a ScriptManager; the guard only skips a
                // control that has no page.
                if (hasPage)
                    control.Page.ClientScript.RegisterClientScriptInclude(key, url);
            }
        }
        /// <summary>
        /// Registers a managed client script resource 
        /// included in the assembly of the controls on the page. To include a client script reference on your page use
        /// <succ>RegisterClientScriptInclude()</succ>
        /// </summary>
        /// <param name="url">The URI of the script.</param>
        public void RegisterClientScriptResource(string url)
        {
            if (isAjax)
            {
                // Resources are registered under the runtime type of the control, which is also
                // the type whose assembly the resource is looked up in.
                smType.GetMethod("RegisterClientScriptResource",
                    new Type[3] {
                        typeof(Control),
                        typeof(Type),
                        typeof(string)                       
                    }).Invoke(AjaxSM,
                    new object[3] { control,control.GetType(), url });
            }
            else
            {
                if (hasPage)
                    control.Page.ClientScript.RegisterClientScriptResource(control.GetType(), url);
            }
        }
        /// <summary>
        /// Registers a client-side script block at the end of the Web page.
        /// The end of the Web page is after the closing tag of the Web form element.
        /// </summary>
        /// <overloads>
        ///<summary>
        /// Registers a client-side script with a script manager that AJAX enables the Web page
        ///</summary>
        ///</overloads>
        /// <param name="key">The key to identify the script.</param>
        /// <param name="script">A string containing the script to add to the page.</param>
        /// <param name="includeScriptTags">true to add script tags to the page; otherwise false.</param>
        public void RegisterStartupScript(string key, string script, bool includeScriptTags)
        {
            if (isAjax)
            {
                // The key is scoped by control.GetType(), so two controls of the same type that
                // use one key register the script only once.
                smType.GetMethod("RegisterStartupScript",
                    new Type[5] {
                        typeof(Control),
                        typeof(Type),
                        typeof(string),
                        typeof(string),
                        typeof(bool)
                    }).Invoke(AjaxSM,
                    new object[5] { control, control.GetType(), key, script, includeScriptTags });
            }
            else
            {
                if (hasPage)
                    control.Page.ClientScript.RegisterStartupScript(control.GetType(), key, script, includeScriptTags);
            }
        }
        /// <summary>
        /// Registers a client-side script block at the end of the Web page.
        /// The end of the Web page is after the closing tag of the Web form element.
        /// </summary>
        /// <param name="key">The key to identify the script.</param>
        /// <param name="script">A string containing the script to add to the page.</param>
        public void RegisterStartupScript(string key, string script)
        {
            RegisterStartupScript(key, script, false);
        }
        /// <summary>
        /// Registers a client-side script block at the beginning of the Web page. 
        /// The script is declared immediately after the opening tag of the Web Page element.
        /// </summary>
        /// <overloads>
        ///<summary>
        /// Registers a client-side script with a script manager that AJAX enables the Web page
        ///</summary>
        ///</overloads>
        /// <param name="key">The key to identify the script.</param>
        /// <param name="script">A string containing the script to add to the page.</param>
        /// <param name="includeScriptTags">true if you are passing in a block of script and you want 
        /// the script manager to wrap it in script tags</param>
        public void RegisterClientScriptBlock(string key, string script, bool includeScriptTags)
        {
            if (isAjax)
            {
                smType.GetMethod("RegisterClientScriptBlock",
                    new Type[5] {
                        typeof(Control),
                        typeof(Type),
                        typeof(string),
                        typeof(string),
                        typeof(bool)
                    }).Invoke(AjaxSM,
                    new object[5] { control, control.GetType(), key, script, includeScriptTags });
            }
            else
            {
                if (hasPage)
                    control.Page.ClientScript.RegisterClientScriptBlock(control.GetType(), key, script, includeScriptTags);
            }
        }
        /// <summary>
        /// Registers the startup script for the Page inside the onsubmit attribute of the FORM tag
        /// </summary>
        /// <param name="key">The key to identify the script.</param>
        /// <param name="script">A string containing the script to add to the page.</param>
        public void RegisterOnSubmitStatement(string key, string script)
        {
            if (isAjax)
            {
                // Like the other AJAX paths, this call relies on the reflected overload existing
                // with exactly this parameter list.
                smType.GetMethod("RegisterOnSubmitStatement", new Type[4] {
                typeof(Control),
                typeof(Type),
                typeof(string),
                typeof(string) }).Invoke(AjaxSM, new object[4] { control,
                  control.GetType(), key, script });
            }
            else
            {
                if (hasPage)
                    control.Page.ClientScript.RegisterOnSubmitStatement(control.GetType(), key, script);
            }
        }
        /// <summary>
        /// Registers a client-side script block at the beginning of the Web page. 
        /// The script is declared immediately after the opening tag of the Web Page element.
        /// </summary>
        /// <param name="key">The key to identify the script.</param>
        /// <param name="script">A string containing the script to add to the page.</param>
        public void RegisterClientScriptBlock(string key, string script)
        {
            RegisterClientScriptBlock(key, script, false);
        }
        /// <summary>
        /// Determines whether a client-side script block is declared at the beginning of the Web page. 
        /// The script is declared immediately after the opening tag of the Web Page element.
        /// </summary>
        /// <remarks>Calling this inside an AJAX enabled page will always return false.</remarks>
        /// <param name="key">The key to identify the script.</param>
        public bool IsClientScriptBlockRegistered(string key)
        {
            // There is no reflected query for the AJAX path, so callers that rely on this check
            // will register the script again. Registration itself removes duplicates by key.
            if (isAjax)
            {
                return false;
            }
            else
                return hasPage && control.Page.ClientScript.IsClientScriptBlockRegistered(control.GetType(), key);
        }
        /// <summary>
        /// Determines whether a client-side script method has already been declared at the start of the 
        /// client-side form.
        /// </summary>
        /// <remarks>Calling this inside an AJAX enabled page will always return false.</remarks>
        /// <param name="key">The key to identify the script.</param>
        public bool IsStartupScriptRegistered(string key)
        {
            if (isAjax)
            {
                return false;
            }
            else
                return hasPage && control.Page.ClientScript.IsStartupScriptRegistered(control.GetType(), key);
        }

        /// <summary>
        /// Emits a block of JavaScript at the end of the Web page's Form to the requesting
        /// browser and registers it as a hidden field.
        /// </summary>
        /// <param name="name">The key to identify the field.</param>
        /// <param name="value">A string containing the data to add in the array.</param>
        public void RegisterHiddenField(string name, string value)
        {
            if (isAjax)
            {
                // The ScriptManager overload takes the control and no Type, so this signature
                // differs from the other calls.
                smType.GetMethod("RegisterHiddenField", new Type[3] {
                typeof(Control),
                typeof(string),
                typeof(string) }).Invoke(AjaxSM, new object[3] { control,   name,
                      value });
            }
            else
            {
                if (hasPage)
                    control.Page.ClientScript.RegisterHiddenField(name, value);
            }
        }

        /// <summary>
        /// Finds a control within the child controls of the parent control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static Control LocateControl(Control parent, string id)
        {
            // The search is depth-first in child order and returns the first control whose ID
            // matches. It compares ID, not ClientID, so it can cross naming containers.
            if (parent == null)
            {
                return null;
            }
            else
            {
                foreach (Control control in parent.Controls)
                {
                    if (control.ID == id)
                    {
                        return control;
                    }
                    else
                    {
                        Control locatedControl = LocateControl(control, id);

                        if (locatedControl != null)
                        {
                            return locatedControl;
                        }
                    }
                }
                return null;
            }
        }
    }//class
}
