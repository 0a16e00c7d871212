/*
 * Declares void delegate types whose parameters are the element or value to act on: a Label with
 * text, a string, a list of TreeNode, a ComboBox, a UserInfoSt record, or a bool flag.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using VelveTia.UserInfoImportDll;

namespace VelveTia.UserInfoImport
{
    internal delegate void SetLabelTextCallback(Label label, string value);
    internal delegate void AddItemToUnSelList(string itemText);
    internal delegate void AddItemToSelListView(string itemText);
    internal delegate void AddItemToSelList(List<TreeNode> tnodeslst);
    internal delegate void setTextCallBack(string txtTitle);
    internal delegate void GetComBoxTextDele(ComboBox cmBox);
    internal delegate void AddItemToUserSelList(UserInfoSt UserInfos);
    internal delegate void AddItemToUserUnSelList(UserInfoSt UserInfos);
    internal delegate void enableBtnNext(bool bNext);
}
