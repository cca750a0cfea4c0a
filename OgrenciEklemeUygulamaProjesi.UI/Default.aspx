<%@ Page Language="C#" AutoEventWireup="true" Inherits="OgrenciEklemeUygulamaProjesi.UI.Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Öğrenci Ekleme</title></head>
<body>
    <form id="form1" runat="server">
        Adı: <asp:TextBox ID="txtAdi" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorAdi" runat="server" ControlToValidate="txtAdi" ErrorMessage="*" ForeColor="Red" /><br />
        Soyadı: <asp:TextBox ID="txtSoyadi" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorSoyadi" runat="server" ControlToValidate="txtSoyadi" ErrorMessage="*" ForeColor="Red" /><br />
        Yaş: <asp:TextBox ID="txtYas" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorYas" runat="server" ControlToValidate="txtYas" ErrorMessage="*" ForeColor="Red" /><br />
        <asp:Button ID="btnYeni" runat="server" Text="Yeni" CausesValidation="false" OnClick="btnYeni_Click" />
        <asp:Button ID="btnKaydet" runat="server" Text="Kaydet" OnClick="btnKaydet_Click" />
        <asp:Button ID="btnSil" runat="server" Text="Sil" CausesValidation="false" OnClick="btnSil_Click" />
        <asp:Button ID="btnIptal" runat="server" Text="İptal" CausesValidation="false" Visible="false" OnClick="btnIptal_Click" /><br />
        <asp:ListBox ID="lbxOgrenciler" runat="server" Rows="10" AutoPostBack="true" OnSelectedIndexChanged="lbxOgrenciler_SelectedIndexChanged" /><br />
        <asp:Literal ID="ltrMesaj" runat="server" />
    </form>
</body>
</html>
