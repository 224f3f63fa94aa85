/*
 * Checks CustomColor's value rules, where Value and DesignValue follow each other and an empty
 * Title falls back to Value. It also checks that a CustomColors control rendered with no HTTP
 * context writes a designer placeholder.
 */
using System.Drawing;
using System.IO;
using System.Web.UI;
using Xunit;

namespace DrameTec.ColorPicker.Tests
{
    public class CustomColorTests
    {
        [Fact]
        public void ValueRules()
        {
            // Hex 12, 34, 56 give 18, 52, 86 at full alpha. Color equality also compares names, so
            // the known colors below must come back as named colors.
            Color parsed = new CustomColor("#123456").DesignValue;
            Assert.Equal(255, parsed.A);
            Assert.Equal(Color.FromArgb(255, 18, 52, 86).ToArgb(), parsed.ToArgb());
            Assert.False(parsed.IsKnownColor);
            Assert.Equal(Color.Black, new CustomColor("#000000").DesignValue);
            Assert.Equal(Color.White, new CustomColor("#FFFFFF").DesignValue);
            Assert.Equal(Color.Red, new CustomColor("#FF0000").DesignValue);
            Assert.Equal(Color.Aqua, new CustomColor("#00FFFF").DesignValue);
            Assert.Equal("#abcdef", new CustomColor("#abcdef").Value);

            CustomColor color = new CustomColor("#FF0000", "Red");
            color.Value = "red";
            Assert.Equal("red", color.Value);
            Assert.Equal(Color.Red, color.DesignValue);
            // A value that does not parse leaves DesignValue at the last good color.
            color.Value = "#GG0000";
            Assert.Equal("#GG0000", color.Value);
            Assert.Equal(Color.Red, color.DesignValue);

            // Setting DesignValue writes an uppercase hex Value but leaves Title as it was.
            color.DesignValue = Color.FromArgb(255, 10, 200, 0);
            Assert.Equal("#0AC800", color.Value);
            Assert.Equal("Red", color.Title);
            color.Title = "";
            Assert.Equal("#0AC800", color.Title);
        }

        [Fact]
        public void CustomColorsRendersDesignerPlaceholderWithoutHttpContext()
        {
            StringWriter text = new StringWriter();
            new CustomColors().RenderControl(new HtmlTextWriter(text));
            Assert.Equal("<div>[Custom colors]</div>", text.ToString());
        }
    }
}
