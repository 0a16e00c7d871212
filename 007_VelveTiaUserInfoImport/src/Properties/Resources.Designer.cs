namespace VelveTia.UserInfoImport.Properties
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VelveTia.UserInfoImport.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   查找类似 退出向导 的本地化字符串。
        /// </summary>
        internal static string BtnExitWizardChs
        {
            get
            {
                return ResourceManager.GetString("BtnExitWizardChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 退出精靈 的本地化字符串。
        /// </summary>
        internal static string BtnExitWizardCht
        {
            get
            {
                return ResourceManager.GetString("BtnExitWizardCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Exit Wizard 的本地化字符串。
        /// </summary>
        internal static string BtnExitWizardEng
        {
            get
            {
                return ResourceManager.GetString("BtnExitWizardEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 上一步 的本地化字符串。
        /// </summary>
        internal static string BtnLastStepChs
        {
            get
            {
                return ResourceManager.GetString("BtnLastStepChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 上一步 的本地化字符串。
        /// </summary>
        internal static string BtnLastStepCht
        {
            get
            {
                return ResourceManager.GetString("BtnLastStepCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Previous 的本地化字符串。
        /// </summary>
        internal static string BtnLastStepEng
        {
            get
            {
                return ResourceManager.GetString("BtnLastStepEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 下一步 的本地化字符串。
        /// </summary>
        internal static string BtnNextStepChs
        {
            get
            {
                return ResourceManager.GetString("BtnNextStepChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 下一步 的本地化字符串。
        /// </summary>
        internal static string BtnNextStepCht
        {
            get
            {
                return ResourceManager.GetString("BtnNextStepCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Next 的本地化字符串。
        /// </summary>
        internal static string BtnNextStepEng
        {
            get
            {
                return ResourceManager.GetString("BtnNextStepEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 检测到重复的用户ID，试图重复导入可能丢失原有数据！ 的本地化字符串。
        /// </summary>
        internal static string DBWarningMstTxtChs
        {
            get
            {
                return ResourceManager.GetString("DBWarningMstTxtChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 偵測到重複的User ID，試圖重複導入可能會丟失原有數據！ 的本地化字符串。
        /// </summary>
        internal static string DBWarningMstTxtCht
        {
            get
            {
                return ResourceManager.GetString("DBWarningMstTxtCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Duplicate user id is detected, Repeated import may lose original data! 的本地化字符串。
        /// </summary>
        internal static string DBWarningMstTxtEng
        {
            get
            {
                return ResourceManager.GetString("DBWarningMstTxtEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 用户信息导入向导 的本地化字符串。
        /// </summary>
        internal static string FrmTitleTxtChs
        {
            get
            {
                return ResourceManager.GetString("FrmTitleTxtChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 用戶信息導入向導 的本地化字符串。
        /// </summary>
        internal static string FrmTitleTxtCht
        {
            get
            {
                return ResourceManager.GetString("FrmTitleTxtCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 User Info Import Wizard 的本地化字符串。
        /// </summary>
        internal static string FrmTitleTxtEng
        {
            get
            {
                return ResourceManager.GetString("FrmTitleTxtEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在导入用户信息，请耐心等待几分钟… 的本地化字符串。
        /// </summary>
        internal static string ImportDataWaitLangChs
        {
            get
            {
                return ResourceManager.GetString("ImportDataWaitLangChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在汇入用户信息，请耐心等待几分钟… 的本地化字符串。
        /// </summary>
        internal static string ImportDataWaitLangCht
        {
            get
            {
                return ResourceManager.GetString("ImportDataWaitLangCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Importing user information, Please wait a moment... 的本地化字符串。
        /// </summary>
        internal static string ImportDataWaitLangEng
        {
            get
            {
                return ResourceManager.GetString("ImportDataWaitLangEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 恭喜您，用户信息导入成功完成! 的本地化字符串。
        /// </summary>
        internal static string ImportFinishedLangChs
        {
            get
            {
                return ResourceManager.GetString("ImportFinishedLangChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 恭喜您，用戶信息導入成功完成! 的本地化字符串。
        /// </summary>
        internal static string ImportFinishedLangCht
        {
            get
            {
                return ResourceManager.GetString("ImportFinishedLangCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Congratulations, the import of user information has been completed! 的本地化字符串。
        /// </summary>
        internal static string ImportFinishedLangEng
        {
            get
            {
                return ResourceManager.GetString("ImportFinishedLangEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在导入组信息... 的本地化字符串。
        /// </summary>
        internal static string ImportingGroupChs
        {
            get
            {
                return ResourceManager.GetString("ImportingGroupChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在汇入組信息... 的本地化字符串。
        /// </summary>
        internal static string ImportingGroupCht
        {
            get
            {
                return ResourceManager.GetString("ImportingGroupCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Importing user group... 的本地化字符串。
        /// </summary>
        internal static string ImportingGroupEng
        {
            get
            {
                return ResourceManager.GetString("ImportingGroupEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在导入用户信息... 的本地化字符串。
        /// </summary>
        internal static string ImportingUserLangChs
        {
            get
            {
                return ResourceManager.GetString("ImportingUserLangChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在导入用户信息... 的本地化字符串。
        /// </summary>
        internal static string ImportingUserLangCht
        {
            get
            {
                return ResourceManager.GetString("ImportingUserLangCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Importing user import... 的本地化字符串。
        /// </summary>
        internal static string ImportingUserLangEng
        {
            get
            {
                return ResourceManager.GetString("ImportingUserLangEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 恭喜您，导入用户信息成功！ 的本地化字符串。
        /// </summary>
        internal static string ImportSucessLangChs
        {
            get
            {
                return ResourceManager.GetString("ImportSucessLangChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 恭喜您，汇入用户信息成功！ 的本地化字符串。
        /// </summary>
        internal static string ImportSucessLangCht
        {
            get
            {
                return ResourceManager.GetString("ImportSucessLangCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Congratulations, the import of users informtion has been completed! 的本地化字符串。
        /// </summary>
        internal static string ImportSucessLangEng
        {
            get
            {
                return ResourceManager.GetString("ImportSucessLangEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 存在多个用户组信息，不允许跳导入流程！ 的本地化字符串。
        /// </summary>
        internal static string InvokeMultipleGroupChs
        {
            get
            {
                return ResourceManager.GetString("InvokeMultipleGroupChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 存在多个用戶組信息，不允許跳導入程序！ 的本地化字符串。
        /// </summary>
        internal static string InvokeMultipleGroupCht
        {
            get
            {
                return ResourceManager.GetString("InvokeMultipleGroupCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 There are multiple user group name, If you skip the import process, the import process will failed, please use an user-group imports. 的本地化字符串。
        /// </summary>
        internal static string InvokeMultipleGroupEng
        {
            get
            {
                return ResourceManager.GetString("InvokeMultipleGroupEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 注：导入时如果遇到不合法的用户ID（字符串除数字和字母外还存在其他
        ///符号）将会导入失败
        /// ，导入的信息列最多可支持到第3列（GroupID,UserID,UserName）。 的本地化字符串。
        /// </summary>
        internal static string LblDescriptionCommentChs
        {
            get
            {
                return ResourceManager.GetString("LblDescriptionCommentChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 注：當導入時如果遇到不合法的用戶ID（字符串除數字和字母外還存在其他
        ///符號）將會導入失敗
        /// ，導入的信息列最多可支持到第3列（GroupID,UserID,UserName）。 的本地化字符串。
        /// </summary>
        internal static string LblDescriptionCommentCht
        {
            get
            {
                return ResourceManager.GetString("LblDescriptionCommentCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Note:if the user id is not valid during the import process, the import will be failed（If there are other symbol in user id except digit or alphabet）
        /// The maximum number of imported information column is 3（GroupID,UserID,UserName）. 的本地化字符串。
        /// </summary>
        internal static string LblDescriptionCommentEng
        {
            get
            {
                return ResourceManager.GetString("LblDescriptionCommentEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 导入说明: 的本地化字符串。
        /// </summary>
        internal static string LblInformedCommentChs
        {
            get
            {
                return ResourceManager.GetString("LblInformedCommentChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 導入說明: 的本地化字符串。
        /// </summary>
        internal static string LblInformedCommentCht
        {
            get
            {
                return ResourceManager.GetString("LblInformedCommentCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Import Instruction: 的本地化字符串。
        /// </summary>
        internal static string LblInformedCommentEng
        {
            get
            {
                return ResourceManager.GetString("LblInformedCommentEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 读取组列表... 的本地化字符串。
        /// </summary>
        internal static string LoadingGroupLangChs
        {
            get
            {
                return ResourceManager.GetString("LoadingGroupLangChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 读取組列表... 的本地化字符串。
        /// </summary>
        internal static string LoadingGroupLangCht
        {
            get
            {
                return ResourceManager.GetString("LoadingGroupLangCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Loading... 的本地化字符串。
        /// </summary>
        internal static string LoadingGroupLangEng
        {
            get
            {
                return ResourceManager.GetString("LoadingGroupLangEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在加载用户信息，请耐心等待… 的本地化字符串。
        /// </summary>
        internal static string LoadingInfoLangChs
        {
            get
            {
                return ResourceManager.GetString("LoadingInfoLangChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在加載用戶信息，請耐心等待… 的本地化字符串。
        /// </summary>
        internal static string LoadingInfoLangCht
        {
            get
            {
                return ResourceManager.GetString("LoadingInfoLangCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Loading user information,Please wait... 的本地化字符串。
        /// </summary>
        internal static string LoadingInfoLangEng
        {
            get
            {
                return ResourceManager.GetString("LoadingInfoLangEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 成功读取NT域用户信息 的本地化字符串。
        /// </summary>
        internal static string LoadNtSucessLangChs
        {
            get
            {
                return ResourceManager.GetString("LoadNtSucessLangChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 成功讀取NT網域使用者資訊 的本地化字符串。
        /// </summary>
        internal static string LoadNtSucessLangCht
        {
            get
            {
                return ResourceManager.GetString("LoadNtSucessLangCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 NT domain users information is read successfully. 的本地化字符串。
        /// </summary>
        internal static string LoadNtSucessLangEng
        {
            get
            {
                return ResourceManager.GetString("LoadNtSucessLangEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 成功读取组织单位信息 的本地化字符串。
        /// </summary>
        internal static string LoadOuSucessLangChs
        {
            get
            {
                return ResourceManager.GetString("LoadOuSucessLangChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 成功讀取組織單位資訊 的本地化字符串。
        /// </summary>
        internal static string LoadOuSucessLangCht
        {
            get
            {
                return ResourceManager.GetString("LoadOuSucessLangCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 OrganizationUnit information is read successfully. 的本地化字符串。
        /// </summary>
        internal static string LoadOuSucessLangEng
        {
            get
            {
                return ResourceManager.GetString("LoadOuSucessLangEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 卡号 的本地化字符串。
        /// </summary>
        internal static string LstViewCollumnCardIDChs
        {
            get
            {
                return ResourceManager.GetString("LstViewCollumnCardIDChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 卡號 的本地化字符串。
        /// </summary>
        internal static string LstViewCollumnCardIDCht
        {
            get
            {
                return ResourceManager.GetString("LstViewCollumnCardIDCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Card ID 的本地化字符串。
        /// </summary>
        internal static string LstViewCollumnCardIDEng
        {
            get
            {
                return ResourceManager.GetString("LstViewCollumnCardIDEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 名   称 的本地化字符串。
        /// </summary>
        internal static string LstViewCollumnNameChs
        {
            get
            {
                return ResourceManager.GetString("LstViewCollumnNameChs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 名   稱 的本地化字符串。
        /// </summary>
        internal static string LstViewCollumnNameCht
        {
            get
            {
                return ResourceManager.GetString("LstViewCollumnNameCht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Name 的本地化字符串。
        /// </summary>
        internal static string LstViewCollumnNameEng
        {
            get
            {
                return ResourceManager.GetString("LstViewCollumnNameEng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Module_r2_c1
        {
            get
            {
                object obj = ResourceManager.GetObject("Module_r2_c1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Module_r2_c2
        {
            get
            {
                object obj = ResourceManager.GetObject("Module_r2_c2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Module_r2_c3
        {
            get
            {
                object obj = ResourceManager.GetObject("Module_r2_c3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap PrintManagement
        {
            get
            {
                object obj = ResourceManager.GetObject("PrintManagement", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap BelveDor
        {
            get
            {
                object obj = ResourceManager.GetObject("BelveDor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap MELSAVEL
        {
            get
            {
                object obj = ResourceManager.GetObject("MELSAVEL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap PrintQuatelin
        {
            get
            {
                object obj = ResourceManager.GetObject("PrintQuatelin", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap PrintSabay
        {
            get
            {
                object obj = ResourceManager.GetObject("PrintSabay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap PrintUsage
        {
            get
            {
                object obj = ResourceManager.GetObject("PrintUsage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap SafePrint
        {
            get
            {
                object obj = ResourceManager.GetObject("SafePrint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap Solvimex
        {
            get
            {
                object obj = ResourceManager.GetObject("Solvimex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static System.Drawing.Bitmap UDS
        {
            get
            {
                object obj = ResourceManager.GetObject("UDS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查找类似 请选择指定导入文件。 的本地化字符串。
        /// </summary>
        internal static string ValidationInputTxt1Chs
        {
            get
            {
                return ResourceManager.GetString("ValidationInputTxt1Chs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 請選擇指定匯入檔案。 的本地化字符串。
        /// </summary>
        internal static string ValidationInputTxt1Cht
        {
            get
            {
                return ResourceManager.GetString("ValidationInputTxt1Cht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Please select the import file. 的本地化字符串。
        /// </summary>
        internal static string ValidationInputTxt1Eng
        {
            get
            {
                return ResourceManager.GetString("ValidationInputTxt1Eng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 导入文件不存在，请选择正确文件! 的本地化字符串。
        /// </summary>
        internal static string ValidationInputTxt2Chs
        {
            get
            {
                return ResourceManager.GetString("ValidationInputTxt2Chs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 匯入檔案不存在，請選擇正確檔案! 的本地化字符串。
        /// </summary>
        internal static string ValidationInputTxt2Cht
        {
            get
            {
                return ResourceManager.GetString("ValidationInputTxt2Cht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 The import file does not exist, please select the correct file! 的本地化字符串。
        /// </summary>
        internal static string ValidationInputTxt2Eng
        {
            get
            {
                return ResourceManager.GetString("ValidationInputTxt2Eng", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 无法解析导入文件，请选择正确文件! 的本地化字符串。
        /// </summary>
        internal static string ValidationInputTxt3Chs
        {
            get
            {
                return ResourceManager.GetString("ValidationInputTxt3Chs", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 無法解析匯入檔案，請選擇正確檔案! 的本地化字符串。
        /// </summary>
        internal static string ValidationInputTxt3Cht
        {
            get
            {
                return ResourceManager.GetString("ValidationInputTxt3Cht", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 Can not resolve the import file, please select the correct file! 的本地化字符串。
        /// </summary>
        internal static string ValidationInputTxt3Eng
        {
            get
            {
                return ResourceManager.GetString("ValidationInputTxt3Eng", resourceCulture);
            }
        }
    }
}
