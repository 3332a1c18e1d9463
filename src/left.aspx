<%@ Page CodeFile="left.aspx.cs" Inherits="MIS_Memo_left" %>
<form runat="server"></form>
