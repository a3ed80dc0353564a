<%@ Page Language="c#" %>
<html>
<head><title>Syvitor 生产仓储管理系统</title></head>
<frameset rows="56,*,26" border="0">
  <frame name="top" src="Top.aspx" scrolling="no" noresize>
  <frameset cols="190,*">
    <frame name="menu" src="Menu.htm">
    <frame name="main" src="Welcome.aspx">
  </frameset>
  <frame name="bottom" src="Bottom.aspx" scrolling="no" noresize>
</frameset>
</html>
