/*
 * Runs the example site as an xUnit class fixture and checks its served pages over HTTP: the full
 * web-safe palette followed by the custom colors in order, the picker's hidden input and init
 * script, and the embedded script resource. Postbacks copy a fresh page's hidden fields, set the
 * picker's field and __EVENTTARGET, and post them back, so the color event fires only when the
 * posted color differs from the current one. The AJAX page test splits each response at </html> to
 * tell the page's markup from what a callback writes after it.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace DrameTec.ColorPicker.Tests
{
    /// <summary>
    /// Starts example/serve, as the README does, for the tests of the served example site.
    /// </summary>
    public class ExampleSite : IDisposable
    {
        public const string Url = "http://127.0.0.1:18080/";
        readonly Process serve;

        public ExampleSite()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary's directory until one of them holds example/serve.
            while (!File.Exists(Path.Combine(root, "example", "serve")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(root, "example", "serve"));
            start.UseShellExecute = false;
            // Must match the port in Url.
            start.EnvironmentVariables["PORT"] = "18080";
            serve = Process.Start(start);
            // Polls once a second. A WebException is swallowed only while the three minutes last
            // and serve is still running; otherwise it leaves the constructor and fails the
            // fixture.
            for (DateTime end = DateTime.Now.AddMinutes(3); ; Thread.Sleep(1000))
            {
                try
                {
                    Get("");
                    return;
                }
                catch (WebException) when (DateTime.Now < end && !serve.HasExited)
                {
                }
            }
        }

        public static string Get(string path)
        {
            return new WebClient().DownloadString(Url + path);
        }

        public void Dispose()
        {
            // Sends SIGTERM so serve can stop, then waits for it to exit.
            Process.Start("kill", "-TERM " + serve.Id).WaitForExit();
            serve.WaitForExit();
        }
    }

    public class ExampleSiteTests : IClassFixture<ExampleSite>
    {
        static NameValueCollection HiddenFields(string page)
        {
            NameValueCollection fields = new NameValueCollection();
            // Matches only hidden inputs whose attributes come in the order name, id, value, as
            // the picker writes its own. Values are decoded because Render attribute-encodes them.
            foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            return fields;
        }

        static string PostBack(string color)
        {
            NameValueCollection fields = HiddenFields(ExampleSite.Get(""));
            // Picker is the control's UniqueID, the key that LoadPostData reads.
            fields["Picker"] = color;
            fields["__EVENTTARGET"] = "Picker";
            return Encoding.UTF8.GetString(new WebClient().UploadValues(ExampleSite.Url + "Default.aspx", fields));
        }

        static string ScriptUrl(string page)
        {
            // A failed match yields an empty string; decoding turns &amp; in the query back into
            // &.
            return WebUtility.HtmlDecode(Regex.Match(page, "src=\"(/WebResource.axd[^\"]*)\"").Groups[1].Value);
        }

        [Fact]
        public void PageHoldsPaletteHiddenInputAndScripts()
        {
            string page = ExampleSite.Get("");
            string[] steps = { "00", "33", "66", "99", "CC", "FF" };
            foreach (string r in steps)
                foreach (string g in steps)
                    foreach (string b in steps)
                        Assert.Contains("data-color=\"#" + r + g + b + "\" title=\"#" + r + g + b + "\"", page);
            // The custom colors follow #FFFFFF in their declared order, and the untitled one shows
            // its value as its title.
            int standardEnd = page.IndexOf("data-color=\"#FFFFFF\"");
            int green = page.IndexOf("data-color=\"#0AC800\" title=\"Fresh green\"");
            int untitled = page.IndexOf("data-color=\"#123456\" title=\"#123456\"");
            int orange = page.IndexOf("data-color=\"#FFA500\" title=\"Orange\"");
            Assert.True(standardEnd < green && green < untitled && untitled < orange, page);
            Assert.Contains("<input type=\"hidden\" name=\"Picker\" id=\"Picker_value\" value=\"#336699\" />", page);
            Assert.Contains("DrameTecColorPicker.init('Picker', 'ColorBox', 'bottom', 'right', function () { __doPostBack('Picker',''); });", page);
            Assert.Contains("var DrameTecColorPicker", new WebClient().DownloadString(new Uri(new Uri(ExampleSite.Url), ScriptUrl(page))));
        }

        [Fact]
        public void PostBackWithNewColorRaisesColorPostBack()
        {
            string page = PostBack("#FF0000");
            // #FF0000 differs from #336699, so the event fires and Color takes the posted value,
            // which Render writes back into the hidden field.
            Assert.Contains("<span id=\"Result\">Changed from #336699 to #FF0000</span>", page);
            Assert.Equal("#FF0000", HiddenFields(page)["Picker"]);
        }

        [Fact]
        public void PostBackWithUnchangedColorRaisesNothing()
        {
            string page = PostBack("#336699");
            Assert.Contains("<span id=\"Result\"></span>", page);
            Assert.Equal("#336699", HiddenFields(page)["Picker"]);
        }

        [Fact]
        public void AjaxPageGetsScriptsDuringItsCallbacksOnly()
        {
            // Part 0 is the page markup. Part 1 is what the AJAX page writes after it during a
            // callback, where the script file and the init call must appear.
            string[] callback = Regex.Split(ExampleSite.Get("AjaxPage.aspx?__AJAXPAGECALLBACK=1"), "</html>");
            string wiring = "DrameTecColorPicker.init('Picker', '', 'top', 'center', null);";
            Assert.DoesNotContain("WebResource.axd", callback[0]);
            Assert.DoesNotContain(wiring, callback[0]);
            Assert.Contains("var DrameTecColorPicker", new WebClient().DownloadString(new Uri(new Uri(ExampleSite.Url), ScriptUrl(callback[1]))));
            Assert.Contains("<script type=\"text/javascript\">" + wiring + "</script>", callback[1]);

            // Without the callback field, the scripts go through normal page registration and
            // nothing follows </html>.
            string[] plain = Regex.Split(ExampleSite.Get("AjaxPage.aspx"), "</html>");
            Assert.NotEqual("", ScriptUrl(plain[0]));
            Assert.Contains("<script type=\"text/javascript\">" + wiring + "</script>", plain[0]);
            Assert.Equal("", plain[1].Trim());
        }
    }
}
