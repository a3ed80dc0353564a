<%@ Page Language="c#" AutoEventWireup="false" Inherits="Evmero.Syvitor.Web.Welcome" %>
<html>
<head><title>Syvitor</title></head>
<body>
<h3>欢迎使用 Syvitor 生产仓储管理系统</h3>
<p>请从左边的菜单选择要进行的工作。</p>
</body>
</html>
