<%@ Page Language="C#" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.ColorPicker" Assembly="DrameTec.ColorPicker" %>
<script runat="server">
    void Picker_ColorPostBack(object sender, DrameTec.ColorPicker.ColorPostBackEventArgs e)
    {
        Result.Text = "Changed from " + e.PreviousColor + " to " + e.Color;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>ColorPicker example</title>
</head>
<body>
    <form id="Form" runat="server">
        <asp:TextBox ID="ColorBox" runat="server" />
        <dt:ColorPicker ID="Picker" runat="server" Color="#336699" TargetId="ColorBox" AutoPostBack="true"
            VerticalPosition="bottom" HorizontalPosition="right" OnColorPostBack="Picker_ColorPostBack">
            <dt:CustomColors runat="server">
                <Collection>
                    <dt:CustomColor Value="#0AC800" Title="Fresh green" />
                    <dt:CustomColor Value="#123456" />
                </Collection>
            </dt:CustomColors>
        </dt:ColorPicker>
        <p><asp:Label ID="Result" runat="server" /></p>
        <dt:CustomColors runat="server" PickerId="Picker">
            <Collection>
                <dt:CustomColor Value="#FFA500" Title="Orange" />
            </Collection>
        </dt:CustomColors>
    </form>
</body>
</html>
