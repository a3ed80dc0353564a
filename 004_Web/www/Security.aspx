<%@ Page Language="c#" %>
<html>
<head><title>Syvitor</title><link rel="stylesheet" href="Styles/Site.css"></head>
<body>
<p class="Alert">无法读取本机的处理器标识,系统不能验证授权,请与系统管理员联系!</p>
</body>
</html>
