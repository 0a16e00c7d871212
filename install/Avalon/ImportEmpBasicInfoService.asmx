<%@ WebService Language="C#" Class="VelveTia.PRISADEX.ImportEmpBasicInfoService, VelveTia.PRISADEX" %>
