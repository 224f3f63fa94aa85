<%@ Page Language="C#" Inherits="DrameTec.oboutAJAXPage" %>
<%@ Register TagPrefix="dt" Namespace="DrameTec.ColorPicker" Assembly="DrameTec.ColorPicker" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>ColorPicker on an AJAX page</title>
</head>
<body>
    <form id="Form" runat="server">
        <dt:ColorPicker ID="Picker" runat="server" Color="#FF0000" VerticalPosition="top" HorizontalPosition="center" />
    </form>
</body>
</html>
