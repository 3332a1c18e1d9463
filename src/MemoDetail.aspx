<%@ Page %>
<iframe src="ComList.aspx?pid=<%=Server.UrlEncode(Request["MID"])%>"></iframe>
