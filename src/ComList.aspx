<%@ Page CodeFile="ComList.aspx.cs" Inherits="MIS_Memo_ComList" %>
<meta charset=utf-8><form runat="server">
<asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand"><ItemTemplate><p>
<%#getUserface(Eval("UserID")+"")%><%#getUserInfo(Eval("UserID")+"")%> <%#Eval("CommentTime")%> <span><%#Eval("Contents")%></span>
<a href="#" onclick="HidID.value=<%#Eval("CommentID")%>;Txtcos.value=previousElementSibling.innerText;return false">编辑</a>
<asp:LinkButton runat="server" CommandName="Del" CommandArgument='<%#Eval("CommentID")%>' Text="删除"/></p></ItemTemplate></asp:Repeater>
<asp:LinkButton ID="LinkMore" runat="server" OnClick="LinkMore_Click"/>
<input type="hidden" id="HidID" runat="server"/>
<asp:TextBox ID="Txtcos" runat="server" TextMode="MultiLine"/>
<asp:CheckBox ID="Chk" runat="server" Text="提醒所有共享人"/>
<asp:Button ID="BtnSub" runat="server" Text="提交" OnClick="BtnSub_Click"/>
</form>
