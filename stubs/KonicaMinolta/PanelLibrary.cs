// Stand-in for KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary (vendor SDK): the screens and controls a
// server hands to the MFP panel. Plain data holders, only the members the VelveTia KM plug-in uses.
using System.Collections.Generic;
using KONICAMINOLTA.OpenAPISDK.CommonLibrary.Facade;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input;
using KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.ScanSettings;

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls
{
    public enum ButtonSize { Auto, Small, Large }

    public class ButtonInfo
    {
        public bool Enable;
        public string ID;
        public string Name;
    }

    public class CategoryControl
    {
        public string ID;
        public string Name;

        public CategoryControl(string id, string name)
        {
            ID = id;
            Name = name;
        }
    }

    public class CustomSettingLink
    {
        public bool Enabled;
        public bool LinkCustomSettingScreen;
    }

    public class JobTicket
    {
        public string ID;
        public string Name;
        public ScanSetting ScanSetting;
        public CustomSettingLink CustomSetting = new CustomSettingLink();

        public JobTicket(string id, string name)
        {
            ID = id;
            Name = name;
        }
    }

    public class AuthenticationDeviceSetting
    {
        public string Product;
        public string Manufacturer;
        public string SerialNumber;
        public string FirmwareVersion;
        public List<InputControl> DisusedInputControls = new List<InputControl>();
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.ScanSettings
{
    /// <summary>One scan setting item: its default, the selectable values and how it shows.</summary>
    public class ScanSettingItem<TDefault, TSelectable> where TSelectable : new()
    {
        public bool AllowEdit;
        public TDefault Default;
        public TSelectable Selectable = new TSelectable();
        public bool Visible;
        public bool GrayOut;
    }

    public class FileTypes
    {
        public bool Tiff;
        public bool Pdf;
    }

    public class ColorTypes
    {
        public bool AutoColor;
        public bool FullColor;
        public bool GrayScale;
        public bool Black;
    }

    public class Resolutions
    {
        public bool Dpi200x200;
        public bool Dpi300x300;
        public bool Dpi400x400;
        public bool Dpi600x600;
    }

    public class ScanSizeItem : ScanSettingItem<ScanSizeType, object>
    {
        public ScanStandardSizeType StandardSize;
    }

    public class ScanSetting
    {
        public bool Enabled;
        public ScanSettingItem<ScanFileType, FileTypes> FileType = new ScanSettingItem<ScanFileType, FileTypes>();
        public ScanSettingItem<ScanColorType, ColorTypes> Color = new ScanSettingItem<ScanColorType, ColorTypes>();
        public ScanSettingItem<ScanResolutionType, Resolutions> Resolution = new ScanSettingItem<ScanResolutionType, Resolutions>();
        public ScanSizeItem ScanSize = new ScanSizeItem();
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Controls.Input
{
    public enum MeaningType { None, UserName, Password, Required }
    public enum UsageType { AnyUse, InputOrRegistration, Option, ReadWrite, Mutable }
    public enum EditType { Normal, TextAndItemList, Direct, View }
    public enum AsteriskDisplayType { Normal, Hide, Show, Always, Never }
    public enum KeyBoardType { Ascii, Number, AlphaNumeric, Qwerty, Language }
    public enum InputControlType { String }

    /// <summary>Base of the input controls of a screen.</summary>
    public abstract class InputControl
    {
        public string ID;
        public string Name;
        public string Message;
        public MeaningType MeaningType;
        public UsageType UsageType;
        public EditType EditType;

        protected InputControl(string id, string name, string message)
        {
            ID = id;
            Name = name;
            Message = message;
        }
    }

    public class StringControl : InputControl
    {
        public string Text;
        public AsteriskDisplayType AsteriskDisplayType;
        public KeyBoardType KeyBoardType;
        public int MinLength;
        public int MaxLength;

        public StringControl(string id, string name, string message) : base(id, name, message) { }
    }

    public class SearchStringControl : StringControl
    {
        public ButtonSize ButtonSize;
        public ButtonInfo ListButton = new ButtonInfo();

        public SearchStringControl(string id, string name, string message) : base(id, name, message) { }
    }

    public class ToggleControl : InputControl
    {
        public bool CausesValidation;
        public string TrueButtonName;
        public string FalseButtonName;
        public bool State;

        public ToggleControl(string id, string name, string message) : base(id, name, message) { }
    }

    public class Selection
    {
        public string ID;
        public string Name;

        public Selection(string id, string name)
        {
            ID = id;
            Name = name;
        }
    }

    public class InputControlValue
    {
        public string ID;
        public string Value;
    }

    /// <summary>The values the user entered on a screen, by control ID (null when absent).</summary>
    public class InputControlValueCollection
    {
        private readonly Dictionary<string, InputControlValue> _values = new Dictionary<string, InputControlValue>();

        public int Count
        {
            get { return _values.Count; }
        }

        public InputControlValue this[string id]
        {
            get
            {
                InputControlValue value;
                return _values.TryGetValue(id, out value) ? value : null;
            }
        }

        public void Add(string id, string value)
        {
            _values[id] = new InputControlValue { ID = id, Value = value };
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequencePanelLibrary.IF.Screens
{
    /// <summary>Base of the screens a server shows on the panel.</summary>
    public abstract class PanelScreen
    {
        public string ID;
        public string Title;

        protected PanelScreen(string id, string title)
        {
            ID = id;
            Title = title;
        }
    }

    public class MessageScreen : PanelScreen
    {
        public MessageScreen(string id, string text) : base(id, text) { }
    }

    public class CustomSettingScreen : PanelScreen
    {
        public bool DisplayCA;
        public ButtonInfo LinkButton = new ButtonInfo();

        public CustomSettingScreen(string id, string title) : base(id, title) { }

        public CustomSettingScreen(string id, string title, bool displayCA) : base(id, title)
        {
            DisplayCA = displayCA;
        }
    }

    public class JobTicketScreen : PanelScreen
    {
        public bool DisplayCA;
        public ButtonSize ButtonSize;

        public JobTicketScreen(string id, string title, bool displayCA) : base(id, title)
        {
            DisplayCA = displayCA;
        }
    }

    public class CategoryScreen : PanelScreen
    {
        public bool DisplayCA;
        public ButtonSize ButtonSize;

        public CategoryScreen(string id, string title, bool displayCA) : base(id, title)
        {
            DisplayCA = displayCA;
        }
    }

    public class AuthenticationScreen : PanelScreen
    {
        public string Message;
        public PanelLanguage Language;
        public ButtonInfo LinkButton = new ButtonInfo();
        public List<InputControl> InputControls = new List<InputControl>();
        public List<AuthenticationDeviceSetting> AuthenticationDevices = new List<AuthenticationDeviceSetting>();

        public AuthenticationScreen(string id, string title, string message) : base(id, title)
        {
            Message = message;
        }
    }

    public class UserRegistrationScreen : PanelScreen
    {
        public string Message;

        public UserRegistrationScreen(string id, string message, string title) : base(id, title)
        {
            Message = message;
        }
    }

    public class PrintObjectScreen : PanelScreen
    {
        public bool EnableSelectAllButton;
        public bool EnableDeleteButton;
        public bool EnablePrintObjectInfoButton;
        public PanelLanguage Language;
        public ButtonInfo CustomButton = new ButtonInfo();

        public PrintObjectScreen(string id, string title) : base(id, title) { }
    }

    public class DirectoryScreen : PanelScreen
    {
        public ButtonSize ButtonSize;

        public DirectoryScreen(string id, string title) : base(id, title) { }
    }

    public class ServerStatusScreen : PanelScreen
    {
        public int PollingInterval;

        public ServerStatusScreen(string id, string title) : base(id, title) { }
    }
}
