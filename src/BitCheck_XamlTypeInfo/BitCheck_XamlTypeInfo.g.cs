#pragma warning disable 1591

namespace BitCheck.BitCheck_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2402")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal class XamlTypeInfoProvider
    {
        private string[] _typeNameTable;
        private global::System.Type[] _typeTable;
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> _otherProviders;
        private global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByName = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType>();
        private global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByType = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType>();
        private global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember> _xamlMembers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember>();

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType;
            lock (_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByType.TryGetValue(type, out xamlType))
                {
                    return xamlType;
                }
                int typeIndex = LookupTypeIndexByType(type);
                if(typeIndex != -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }
                
                var xamlUserType = xamlType as XamlUserType;
                if (xamlType == null || (xamlUserType != null && xamlUserType.IsReturnTypeStub && !xamlUserType.IsLocalType))
                {
                    var otherProviderType = CheckOtherMetadataProvidersForType(type);
                    if(otherProviderType != null)
                    {
                        if(otherProviderType.IsConstructible || xamlType == null)
                        {
                            xamlType = otherProviderType;
                        }
                    }
                }
                if(xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
                }
            }
            return xamlType;
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType;
            lock (_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByName.TryGetValue(typeName, out xamlType))
                {
                    return xamlType;
                }
                int typeIndex = LookupTypeIndexByName(typeName);
                if(typeIndex != -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }
                var xamlUserType = xamlType as XamlUserType;
                if (xamlType == null || (xamlUserType != null && xamlUserType.IsReturnTypeStub && !xamlUserType.IsLocalType))
                {
                    var otherProviderType = CheckOtherMetadataProvidersForName(typeName);
                    if(otherProviderType != null)
                    {
                        if(otherProviderType.IsConstructible || xamlType == null)
                        {
                            xamlType = otherProviderType;
                        }
                    }
                }
                if(xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
                }
            }
            return xamlType;
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName))
            {
                return null;
            }
            global::Microsoft.UI.Xaml.Markup.IXamlMember xamlMember;
            lock (_xamlMembers)
            {
                if (_xamlMembers.TryGetValue(longMemberName, out xamlMember))
                {
                    return xamlMember;
                }
                xamlMember = CreateXamlMember(longMemberName);
                if (xamlMember != null)
                {
                    _xamlMembers.Add(longMemberName, xamlMember);
                }
            }
            return xamlMember;
        }

        private void InitTypeTables()
        {
            _typeNameTable = new string[34];

            _typeNameTable[0] = "Microsoft.UI.Xaml.Controls.XamlControlsResources";
            _typeNameTable[1] = "Microsoft.UI.Xaml.ResourceDictionary";
            _typeNameTable[2] = "Object";
            _typeNameTable[3] = "Boolean";
            _typeNameTable[4] = "Windows.UI.Color";
            _typeNameTable[5] = "System.ValueType";
            _typeNameTable[6] = "Byte";
            _typeNameTable[7] = "Microsoft.UI.Xaml.Controls.ProgressRing";
            _typeNameTable[8] = "Microsoft.UI.Xaml.Controls.Control";
            _typeNameTable[9] = "Double";
            _typeNameTable[10] = "Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings";
            _typeNameTable[11] = "Microsoft.UI.Xaml.DependencyObject";
            _typeNameTable[12] = "BitCheck.BugReportWindow";
            _typeNameTable[13] = "Microsoft.UI.Xaml.Window";
            _typeNameTable[14] = "Microsoft.UI.Xaml.Controls.ProgressBar";
            _typeNameTable[15] = "Microsoft.UI.Xaml.Controls.Primitives.RangeBase";
            _typeNameTable[16] = "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings";
            _typeNameTable[17] = "BitCheck.Controls.DriveCard";
            _typeNameTable[18] = "Microsoft.UI.Xaml.Controls.UserControl";
            _typeNameTable[19] = "String";
            _typeNameTable[20] = "BitCheck.Controls.VersionTable";
            _typeNameTable[21] = "Microsoft.UI.Xaml.Controls.InfoBar";
            _typeNameTable[22] = "Microsoft.UI.Xaml.Controls.InfoBarSeverity";
            _typeNameTable[23] = "System.Enum";
            _typeNameTable[24] = "Microsoft.UI.Xaml.Controls.Primitives.ButtonBase";
            _typeNameTable[25] = "System.Windows.Input.ICommand";
            _typeNameTable[26] = "Microsoft.UI.Xaml.Style";
            _typeNameTable[27] = "Microsoft.UI.Xaml.DataTemplate";
            _typeNameTable[28] = "Microsoft.UI.Xaml.Controls.IconSource";
            _typeNameTable[29] = "Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings";
            _typeNameTable[30] = "BitCheck.MainWindow";
            _typeNameTable[31] = "Microsoft.UI.Xaml.Controls.TreeViewNode";
            _typeNameTable[32] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>";
            _typeNameTable[33] = "Int32";

            _typeTable = new global::System.Type[34];

            _typeTable[0] = typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources);
            _typeTable[1] = typeof(global::Microsoft.UI.Xaml.ResourceDictionary);
            _typeTable[2] = typeof(object);
            _typeTable[3] = typeof(bool);
            _typeTable[4] = typeof(global::Windows.UI.Color);
            _typeTable[5] = typeof(global::System.ValueType);
            _typeTable[6] = typeof(byte);
            _typeTable[7] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRing);
            _typeTable[8] = typeof(global::Microsoft.UI.Xaml.Controls.Control);
            _typeTable[9] = typeof(double);
            _typeTable[10] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings);
            _typeTable[11] = typeof(global::Microsoft.UI.Xaml.DependencyObject);
            _typeTable[12] = typeof(global::BitCheck.BugReportWindow);
            _typeTable[13] = typeof(global::Microsoft.UI.Xaml.Window);
            _typeTable[14] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar);
            _typeTable[15] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.RangeBase);
            _typeTable[16] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings);
            _typeTable[17] = typeof(global::BitCheck.Controls.DriveCard);
            _typeTable[18] = typeof(global::Microsoft.UI.Xaml.Controls.UserControl);
            _typeTable[19] = typeof(string);
            _typeTable[20] = typeof(global::BitCheck.Controls.VersionTable);
            _typeTable[21] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBar);
            _typeTable[22] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBarSeverity);
            _typeTable[23] = typeof(global::System.Enum);
            _typeTable[24] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase);
            _typeTable[25] = typeof(global::System.Windows.Input.ICommand);
            _typeTable[26] = typeof(global::Microsoft.UI.Xaml.Style);
            _typeTable[27] = typeof(global::Microsoft.UI.Xaml.DataTemplate);
            _typeTable[28] = typeof(global::Microsoft.UI.Xaml.Controls.IconSource);
            _typeTable[29] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings);
            _typeTable[30] = typeof(global::BitCheck.MainWindow);
            _typeTable[31] = typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode);
            _typeTable[32] = typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>);
            _typeTable[33] = typeof(int);
        }

        private int LookupTypeIndexByName(string typeName)
        {
            if(_typeNameTable == null)
            {
                InitTypeTables();
            }
            for (int i=0; i<_typeNameTable.Length; i++)
            {
                if(global::System.StringComparer.Ordinal.Equals(_typeNameTable[i], typeName))
                {
                    return i;
                }
            }
            return -1;
        }

        private int LookupTypeIndexByType(global::System.Type type)
        {
            if(_typeTable == null)
            {
                InitTypeTables();
            }
            for(int i=0; i<_typeTable.Length; i++)
            {
                if(type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }

        private object Activate_0_XamlControlsResources() { return new global::Microsoft.UI.Xaml.Controls.XamlControlsResources(); }
        private object Activate_7_ProgressRing() { return new global::Microsoft.UI.Xaml.Controls.ProgressRing(); }
        private object Activate_12_BugReportWindow() { return new global::BitCheck.BugReportWindow(); }
        private object Activate_14_ProgressBar() { return new global::Microsoft.UI.Xaml.Controls.ProgressBar(); }
        private object Activate_17_DriveCard() { return new global::BitCheck.Controls.DriveCard(); }
        private object Activate_20_VersionTable() { return new global::BitCheck.Controls.VersionTable(); }
        private object Activate_21_InfoBar() { return new global::Microsoft.UI.Xaml.Controls.InfoBar(); }
        private object Activate_29_InfoBarTemplateSettings() { return new global::Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings(); }
        private object Activate_30_MainWindow() { return new global::BitCheck.MainWindow(); }
        private object Activate_31_TreeViewNode() { return new global::Microsoft.UI.Xaml.Controls.TreeViewNode(); }
        private void MapAdd_0_XamlControlsResources(object instance, object key, object item)
        {
            var that = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var key_ = (object)(key);
            var item_ = (object)(item);
            that.Add(key_, item_);
        }
        private void VectorAdd_32_IList(object instance, object item)
        {
            var that = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)instance;
            var item_ = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)(item);
            that.Add(item_);
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType xamlType = null;
            var typeName = _typeNameTable[typeIndex];
            var type = _typeTable[typeIndex];

            switch(typeIndex)
            {
            case 0: // Microsoft.UI.Xaml.Controls.XamlControlsResources
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                    xamlTypeLocal.Activator = Activate_0_XamlControlsResources;
                    xamlTypeLocal.AddMemberName("UseCompactResources");
                    xamlTypeLocal.DictionaryAdd = MapAdd_0_XamlControlsResources;
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 1: // Microsoft.UI.Xaml.ResourceDictionary
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 2: // Object
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 3: // Boolean
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 4: // Windows.UI.Color
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    xamlTypeLocal.AddMemberName("A");
                    xamlTypeLocal.AddMemberName("R");
                    xamlTypeLocal.AddMemberName("G");
                    xamlTypeLocal.AddMemberName("B");
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 5: // System.ValueType
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                break;

            case 6: // Byte
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                    xamlTypeLocal.SetIsReturnTypeStub();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 7: // Microsoft.UI.Xaml.Controls.ProgressRing
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                    xamlTypeLocal.Activator = Activate_7_ProgressRing;
                    xamlTypeLocal.AddMemberName("IsActive");
                    xamlTypeLocal.AddMemberName("IsIndeterminate");
                    xamlTypeLocal.AddMemberName("Maximum");
                    xamlTypeLocal.AddMemberName("Minimum");
                    xamlTypeLocal.AddMemberName("TemplateSettings");
                    xamlTypeLocal.AddMemberName("Value");
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 8: // Microsoft.UI.Xaml.Controls.Control
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 9: // Double
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 10: // Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    xamlTypeLocal.SetIsReturnTypeStub();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 11: // Microsoft.UI.Xaml.DependencyObject
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 12: // BitCheck.BugReportWindow
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                    xamlTypeLocal.Activator = Activate_12_BugReportWindow;
                    xamlTypeLocal.SetIsLocalType();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 13: // Microsoft.UI.Xaml.Window
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 14: // Microsoft.UI.Xaml.Controls.ProgressBar
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase"));
                    xamlTypeLocal.Activator = Activate_14_ProgressBar;
                    xamlTypeLocal.AddMemberName("IsIndeterminate");
                    xamlTypeLocal.AddMemberName("ShowError");
                    xamlTypeLocal.AddMemberName("ShowPaused");
                    xamlTypeLocal.AddMemberName("TemplateSettings");
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 15: // Microsoft.UI.Xaml.Controls.Primitives.RangeBase
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 16: // Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    xamlTypeLocal.SetIsReturnTypeStub();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 17: // BitCheck.Controls.DriveCard
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                    xamlTypeLocal.Activator = Activate_17_DriveCard;
                    xamlTypeLocal.AddMemberName("DriveName");
                    xamlTypeLocal.AddMemberName("DriveLetter");
                    xamlTypeLocal.AddMemberName("DriveType");
                    xamlTypeLocal.AddMemberName("DriveSize");
                    xamlTypeLocal.AddMemberName("IsSystemDrive");
                    xamlTypeLocal.AddMemberName("IsRemovable");
                    xamlTypeLocal.AddMemberName("IsEncrypted");
                    xamlTypeLocal.AddMemberName("IsEncrypting");
                    xamlTypeLocal.AddMemberName("IsDecrypting");
                    xamlTypeLocal.AddMemberName("EncryptionPercentage");
                    xamlTypeLocal.AddMemberName("IsInitializing");
                    xamlTypeLocal.AddMemberName("TpmVersion");
                    xamlTypeLocal.AddMemberName("EncryptionType");
                    xamlTypeLocal.AddMemberName("LastBackupDate");
                    xamlTypeLocal.AddMemberName("RecoveryKey");
                    xamlTypeLocal.AddMemberName("RecoveryKeyId");
                    xamlTypeLocal.AddMemberName("HasBackup");
                    xamlTypeLocal.AddMemberName("ConversionStatus");
                    xamlTypeLocal.AddMemberName("ProtectionStatus");
                    xamlTypeLocal.AddMemberName("IsUnknown");
                    xamlTypeLocal.AddMemberName("IsCompact");
                    xamlTypeLocal.AddMemberName("IsCritical");
                    xamlTypeLocal.AddMemberName("NeedsBackup");
                    xamlTypeLocal.SetIsLocalType();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 18: // Microsoft.UI.Xaml.Controls.UserControl
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 19: // String
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 20: // BitCheck.Controls.VersionTable
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                    xamlTypeLocal.Activator = Activate_20_VersionTable;
                    xamlTypeLocal.SetIsLocalType();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 21: // Microsoft.UI.Xaml.Controls.InfoBar
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                    xamlTypeLocal.Activator = Activate_21_InfoBar;
                    xamlTypeLocal.SetContentPropertyName("Microsoft.UI.Xaml.Controls.InfoBar.Content");
                    xamlTypeLocal.AddMemberName("Content");
                    xamlTypeLocal.AddMemberName("IsOpen");
                    xamlTypeLocal.AddMemberName("Severity");
                    xamlTypeLocal.AddMemberName("IsClosable");
                    xamlTypeLocal.AddMemberName("ActionButton");
                    xamlTypeLocal.AddMemberName("CloseButtonCommand");
                    xamlTypeLocal.AddMemberName("CloseButtonCommandParameter");
                    xamlTypeLocal.AddMemberName("CloseButtonStyle");
                    xamlTypeLocal.AddMemberName("ContentTemplate");
                    xamlTypeLocal.AddMemberName("IconSource");
                    xamlTypeLocal.AddMemberName("IsIconVisible");
                    xamlTypeLocal.AddMemberName("Message");
                    xamlTypeLocal.AddMemberName("TemplateSettings");
                    xamlTypeLocal.AddMemberName("Title");
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 22: // Microsoft.UI.Xaml.Controls.InfoBarSeverity
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                    xamlTypeLocal.AddEnumValue("Informational", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Informational);
                    xamlTypeLocal.AddEnumValue("Success", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Success);
                    xamlTypeLocal.AddEnumValue("Warning", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Warning);
                    xamlTypeLocal.AddEnumValue("Error", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Error);
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 23: // System.Enum
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                break;

            case 24: // Microsoft.UI.Xaml.Controls.Primitives.ButtonBase
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 25: // System.Windows.Input.ICommand
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, null /* baseType */ );
                    xamlTypeLocal.SetIsReturnTypeStub();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 26: // Microsoft.UI.Xaml.Style
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 27: // Microsoft.UI.Xaml.DataTemplate
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 28: // Microsoft.UI.Xaml.Controls.IconSource
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 29: // Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    xamlTypeLocal.Activator = Activate_29_InfoBarTemplateSettings;
                    xamlTypeLocal.SetIsReturnTypeStub();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 30: // BitCheck.MainWindow
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                    xamlTypeLocal.Activator = Activate_30_MainWindow;
                    xamlTypeLocal.SetIsLocalType();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 31: // Microsoft.UI.Xaml.Controls.TreeViewNode
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                    xamlTypeLocal.Activator = Activate_31_TreeViewNode;
                    xamlTypeLocal.AddMemberName("Children");
                    xamlTypeLocal.AddMemberName("Content");
                    xamlTypeLocal.AddMemberName("Depth");
                    xamlTypeLocal.AddMemberName("HasChildren");
                    xamlTypeLocal.AddMemberName("HasUnrealizedChildren");
                    xamlTypeLocal.AddMemberName("IsExpanded");
                    xamlTypeLocal.AddMemberName("Parent");
                    xamlTypeLocal.SetIsBindable();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 32: // System.Collections.Generic.IList<Microsoft.UI.Xaml.Controls.TreeViewNode>
                {
                    var xamlTypeLocal = new global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType(this, typeName, type, null /* baseType */ );
                    xamlTypeLocal.CollectionAdd = VectorAdd_32_IList;
                    xamlTypeLocal.SetIsReturnTypeStub();
                    xamlType = xamlTypeLocal;
                    }
                    break;

            case 33: // Int32
                xamlType = new global::BitCheck.BitCheck_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            }
            return xamlType;
        }

        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if(_otherProviders == null)
                {
                    _otherProviders = new global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    
                    global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider libXamlMetaDataProvider;libXamlMetaDataProvider = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();_otherProviders.Add(libXamlMetaDataProvider);
                }
                return _otherProviders;
            }
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType nonConstructibleType = null;
            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                xamlType = xmp.GetXamlType(typeName);
                if(xamlType != null)
                {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    else
                    {
                        nonConstructibleType = xamlType;
                    }
                }
            }
            return nonConstructibleType;
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType nonConstructibleType = null;
            foreach (global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                xamlType = xmp.GetXamlType(type);
                if(xamlType != null)
                {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    else
                    {
                        nonConstructibleType = xamlType;
                    }
                }
            }
            return nonConstructibleType;
        }

        private object get_0_XamlControlsResources_UseCompactResources(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance;
            return that.UseCompactResources;
        }
        private void set_0_XamlControlsResources_UseCompactResources(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance;
            that.UseCompactResources = (bool)Value;
        }

        private object get_1_Color_A(object instance)
        {
            var that = (global::Windows.UI.Color)instance;
            return that.A;
        }
        private void set_1_Color_A(object instance, object Value)
        {
            var that = (global::Windows.UI.Color)instance;
            that.A = (byte)Value;
        }

        private object get_2_Color_R(object instance)
        {
            var that = (global::Windows.UI.Color)instance;
            return that.R;
        }
        private void set_2_Color_R(object instance, object Value)
        {
            var that = (global::Windows.UI.Color)instance;
            that.R = (byte)Value;
        }

        private object get_3_Color_G(object instance)
        {
            var that = (global::Windows.UI.Color)instance;
            return that.G;
        }
        private void set_3_Color_G(object instance, object Value)
        {
            var that = (global::Windows.UI.Color)instance;
            that.G = (byte)Value;
        }

        private object get_4_Color_B(object instance)
        {
            var that = (global::Windows.UI.Color)instance;
            return that.B;
        }
        private void set_4_Color_B(object instance, object Value)
        {
            var that = (global::Windows.UI.Color)instance;
            that.B = (byte)Value;
        }

        private object get_5_ProgressRing_IsActive(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.IsActive;
        }
        private void set_5_ProgressRing_IsActive(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.IsActive = (bool)Value;
        }

        private object get_6_ProgressRing_IsIndeterminate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.IsIndeterminate;
        }
        private void set_6_ProgressRing_IsIndeterminate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.IsIndeterminate = (bool)Value;
        }

        private object get_7_ProgressRing_Maximum(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.Maximum;
        }
        private void set_7_ProgressRing_Maximum(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.Maximum = (double)Value;
        }

        private object get_8_ProgressRing_Minimum(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.Minimum;
        }
        private void set_8_ProgressRing_Minimum(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.Minimum = (double)Value;
        }

        private object get_9_ProgressRing_TemplateSettings(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.TemplateSettings;
        }

        private object get_10_ProgressRing_Value(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.Value;
        }
        private void set_10_ProgressRing_Value(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.Value = (double)Value;
        }

        private object get_11_ProgressBar_IsIndeterminate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            return that.IsIndeterminate;
        }
        private void set_11_ProgressBar_IsIndeterminate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            that.IsIndeterminate = (bool)Value;
        }

        private object get_12_ProgressBar_ShowError(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            return that.ShowError;
        }
        private void set_12_ProgressBar_ShowError(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            that.ShowError = (bool)Value;
        }

        private object get_13_ProgressBar_ShowPaused(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            return that.ShowPaused;
        }
        private void set_13_ProgressBar_ShowPaused(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            that.ShowPaused = (bool)Value;
        }

        private object get_14_ProgressBar_TemplateSettings(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressBar)instance;
            return that.TemplateSettings;
        }

        private object get_15_DriveCard_DriveName(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.DriveName;
        }
        private void set_15_DriveCard_DriveName(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.DriveName = (string)Value;
        }

        private object get_16_DriveCard_DriveLetter(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.DriveLetter;
        }
        private void set_16_DriveCard_DriveLetter(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.DriveLetter = (string)Value;
        }

        private object get_17_DriveCard_DriveType(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.DriveType;
        }
        private void set_17_DriveCard_DriveType(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.DriveType = (string)Value;
        }

        private object get_18_DriveCard_DriveSize(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.DriveSize;
        }
        private void set_18_DriveCard_DriveSize(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.DriveSize = (string)Value;
        }

        private object get_19_DriveCard_IsSystemDrive(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.IsSystemDrive;
        }
        private void set_19_DriveCard_IsSystemDrive(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.IsSystemDrive = (bool)Value;
        }

        private object get_20_DriveCard_IsRemovable(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.IsRemovable;
        }
        private void set_20_DriveCard_IsRemovable(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.IsRemovable = (bool)Value;
        }

        private object get_21_DriveCard_IsEncrypted(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.IsEncrypted;
        }
        private void set_21_DriveCard_IsEncrypted(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.IsEncrypted = (bool)Value;
        }

        private object get_22_DriveCard_IsEncrypting(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.IsEncrypting;
        }
        private void set_22_DriveCard_IsEncrypting(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.IsEncrypting = (bool)Value;
        }

        private object get_23_DriveCard_IsDecrypting(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.IsDecrypting;
        }
        private void set_23_DriveCard_IsDecrypting(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.IsDecrypting = (bool)Value;
        }

        private object get_24_DriveCard_EncryptionPercentage(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.EncryptionPercentage;
        }
        private void set_24_DriveCard_EncryptionPercentage(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.EncryptionPercentage = (double)Value;
        }

        private object get_25_DriveCard_IsInitializing(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.IsInitializing;
        }
        private void set_25_DriveCard_IsInitializing(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.IsInitializing = (bool)Value;
        }

        private object get_26_DriveCard_TpmVersion(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.TpmVersion;
        }
        private void set_26_DriveCard_TpmVersion(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.TpmVersion = (string)Value;
        }

        private object get_27_DriveCard_EncryptionType(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.EncryptionType;
        }
        private void set_27_DriveCard_EncryptionType(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.EncryptionType = (string)Value;
        }

        private object get_28_DriveCard_LastBackupDate(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.LastBackupDate;
        }
        private void set_28_DriveCard_LastBackupDate(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.LastBackupDate = (string)Value;
        }

        private object get_29_DriveCard_RecoveryKey(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.RecoveryKey;
        }
        private void set_29_DriveCard_RecoveryKey(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.RecoveryKey = (string)Value;
        }

        private object get_30_DriveCard_RecoveryKeyId(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.RecoveryKeyId;
        }
        private void set_30_DriveCard_RecoveryKeyId(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.RecoveryKeyId = (string)Value;
        }

        private object get_31_DriveCard_HasBackup(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.HasBackup;
        }

        private object get_32_DriveCard_ConversionStatus(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.ConversionStatus;
        }
        private void set_32_DriveCard_ConversionStatus(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.ConversionStatus = (string)Value;
        }

        private object get_33_DriveCard_ProtectionStatus(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.ProtectionStatus;
        }
        private void set_33_DriveCard_ProtectionStatus(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.ProtectionStatus = (string)Value;
        }

        private object get_34_DriveCard_IsUnknown(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.IsUnknown;
        }
        private void set_34_DriveCard_IsUnknown(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.IsUnknown = (bool)Value;
        }

        private object get_35_DriveCard_IsCompact(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.IsCompact;
        }
        private void set_35_DriveCard_IsCompact(object instance, object Value)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            that.IsCompact = (bool)Value;
        }

        private object get_36_DriveCard_IsCritical(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.IsCritical;
        }

        private object get_37_DriveCard_NeedsBackup(object instance)
        {
            var that = (global::BitCheck.Controls.DriveCard)instance;
            return that.NeedsBackup;
        }

        private object get_38_InfoBar_Content(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.Content;
        }
        private void set_38_InfoBar_Content(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.Content = (object)Value;
        }

        private object get_39_InfoBar_IsOpen(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.IsOpen;
        }
        private void set_39_InfoBar_IsOpen(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.IsOpen = (bool)Value;
        }

        private object get_40_InfoBar_Severity(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.Severity;
        }
        private void set_40_InfoBar_Severity(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.Severity = (global::Microsoft.UI.Xaml.Controls.InfoBarSeverity)Value;
        }

        private object get_41_InfoBar_IsClosable(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.IsClosable;
        }
        private void set_41_InfoBar_IsClosable(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.IsClosable = (bool)Value;
        }

        private object get_42_InfoBar_ActionButton(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.ActionButton;
        }
        private void set_42_InfoBar_ActionButton(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.ActionButton = (global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)Value;
        }

        private object get_43_InfoBar_CloseButtonCommand(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.CloseButtonCommand;
        }
        private void set_43_InfoBar_CloseButtonCommand(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.CloseButtonCommand = (global::System.Windows.Input.ICommand)Value;
        }

        private object get_44_InfoBar_CloseButtonCommandParameter(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.CloseButtonCommandParameter;
        }
        private void set_44_InfoBar_CloseButtonCommandParameter(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.CloseButtonCommandParameter = (object)Value;
        }

        private object get_45_InfoBar_CloseButtonStyle(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.CloseButtonStyle;
        }
        private void set_45_InfoBar_CloseButtonStyle(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.CloseButtonStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }

        private object get_46_InfoBar_ContentTemplate(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.ContentTemplate;
        }
        private void set_46_InfoBar_ContentTemplate(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.ContentTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        private object get_47_InfoBar_IconSource(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.IconSource;
        }
        private void set_47_InfoBar_IconSource(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.IconSource = (global::Microsoft.UI.Xaml.Controls.IconSource)Value;
        }

        private object get_48_InfoBar_IsIconVisible(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.IsIconVisible;
        }
        private void set_48_InfoBar_IsIconVisible(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.IsIconVisible = (bool)Value;
        }

        private object get_49_InfoBar_Message(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.Message;
        }
        private void set_49_InfoBar_Message(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.Message = (string)Value;
        }

        private object get_50_InfoBar_TemplateSettings(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.TemplateSettings;
        }

        private object get_51_InfoBar_Title(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            return that.Title;
        }
        private void set_51_InfoBar_Title(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.InfoBar)instance;
            that.Title = (string)Value;
        }

        private object get_52_TreeViewNode_Children(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Children;
        }

        private object get_53_TreeViewNode_Content(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Content;
        }
        private void set_53_TreeViewNode_Content(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            that.Content = (object)Value;
        }

        private object get_54_TreeViewNode_Depth(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Depth;
        }

        private object get_55_TreeViewNode_HasChildren(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.HasChildren;
        }

        private object get_56_TreeViewNode_HasUnrealizedChildren(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.HasUnrealizedChildren;
        }
        private void set_56_TreeViewNode_HasUnrealizedChildren(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            that.HasUnrealizedChildren = (bool)Value;
        }

        private object get_57_TreeViewNode_IsExpanded(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.IsExpanded;
        }
        private void set_57_TreeViewNode_IsExpanded(object instance, object Value)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            that.IsExpanded = (bool)Value;
        }

        private object get_58_TreeViewNode_Parent(object instance)
        {
            var that = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance;
            return that.Parent;
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            global::BitCheck.BitCheck_XamlTypeInfo.XamlMember xamlMember = null;

            switch(longMemberName)
            {
            case "Microsoft.UI.Xaml.Controls.XamlControlsResources.UseCompactResources":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "UseCompactResources", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.XamlControlsResources");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_0_XamlControlsResources_UseCompactResources;
                    newXamlMember.Setter = set_0_XamlControlsResources_UseCompactResources;
                }
                break;

            case "Windows.UI.Color.A":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "A", "Byte");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_1_Color_A;
                    newXamlMember.Setter = set_1_Color_A;
                }
                break;

            case "Windows.UI.Color.R":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "R", "Byte");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_2_Color_R;
                    newXamlMember.Setter = set_2_Color_R;
                }
                break;

            case "Windows.UI.Color.G":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "G", "Byte");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_3_Color_G;
                    newXamlMember.Setter = set_3_Color_G;
                }
                break;

            case "Windows.UI.Color.B":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "B", "Byte");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_4_Color_B;
                    newXamlMember.Setter = set_4_Color_B;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressRing.IsActive":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsActive", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_5_ProgressRing_IsActive;
                    newXamlMember.Setter = set_5_ProgressRing_IsActive;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressRing.IsIndeterminate":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsIndeterminate", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_6_ProgressRing_IsIndeterminate;
                    newXamlMember.Setter = set_6_ProgressRing_IsIndeterminate;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressRing.Maximum":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Maximum", "Double");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_7_ProgressRing_Maximum;
                    newXamlMember.Setter = set_7_ProgressRing_Maximum;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressRing.Minimum":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Minimum", "Double");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_8_ProgressRing_Minimum;
                    newXamlMember.Setter = set_8_ProgressRing_Minimum;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressRing.TemplateSettings":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_9_ProgressRing_TemplateSettings;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressRing.Value":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Value", "Double");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_10_ProgressRing_Value;
                    newXamlMember.Setter = set_10_ProgressRing_Value;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressBar.IsIndeterminate":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsIndeterminate", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_11_ProgressBar_IsIndeterminate;
                    newXamlMember.Setter = set_11_ProgressBar_IsIndeterminate;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowError":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "ShowError", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_12_ProgressBar_ShowError;
                    newXamlMember.Setter = set_12_ProgressBar_ShowError;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowPaused":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "ShowPaused", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_13_ProgressBar_ShowPaused;
                    newXamlMember.Setter = set_13_ProgressBar_ShowPaused;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.ProgressBar.TemplateSettings":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_14_ProgressBar_TemplateSettings;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            case "BitCheck.Controls.DriveCard.DriveName":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "DriveName", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_15_DriveCard_DriveName;
                    newXamlMember.Setter = set_15_DriveCard_DriveName;
                }
                break;

            case "BitCheck.Controls.DriveCard.DriveLetter":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "DriveLetter", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_16_DriveCard_DriveLetter;
                    newXamlMember.Setter = set_16_DriveCard_DriveLetter;
                }
                break;

            case "BitCheck.Controls.DriveCard.DriveType":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "DriveType", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_17_DriveCard_DriveType;
                    newXamlMember.Setter = set_17_DriveCard_DriveType;
                }
                break;

            case "BitCheck.Controls.DriveCard.DriveSize":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "DriveSize", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_18_DriveCard_DriveSize;
                    newXamlMember.Setter = set_18_DriveCard_DriveSize;
                }
                break;

            case "BitCheck.Controls.DriveCard.IsSystemDrive":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsSystemDrive", "Boolean");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_19_DriveCard_IsSystemDrive;
                    newXamlMember.Setter = set_19_DriveCard_IsSystemDrive;
                }
                break;

            case "BitCheck.Controls.DriveCard.IsRemovable":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsRemovable", "Boolean");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_20_DriveCard_IsRemovable;
                    newXamlMember.Setter = set_20_DriveCard_IsRemovable;
                }
                break;

            case "BitCheck.Controls.DriveCard.IsEncrypted":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsEncrypted", "Boolean");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_21_DriveCard_IsEncrypted;
                    newXamlMember.Setter = set_21_DriveCard_IsEncrypted;
                }
                break;

            case "BitCheck.Controls.DriveCard.IsEncrypting":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsEncrypting", "Boolean");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_22_DriveCard_IsEncrypting;
                    newXamlMember.Setter = set_22_DriveCard_IsEncrypting;
                }
                break;

            case "BitCheck.Controls.DriveCard.IsDecrypting":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsDecrypting", "Boolean");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_23_DriveCard_IsDecrypting;
                    newXamlMember.Setter = set_23_DriveCard_IsDecrypting;
                }
                break;

            case "BitCheck.Controls.DriveCard.EncryptionPercentage":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "EncryptionPercentage", "Double");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_24_DriveCard_EncryptionPercentage;
                    newXamlMember.Setter = set_24_DriveCard_EncryptionPercentage;
                }
                break;

            case "BitCheck.Controls.DriveCard.IsInitializing":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsInitializing", "Boolean");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_25_DriveCard_IsInitializing;
                    newXamlMember.Setter = set_25_DriveCard_IsInitializing;
                }
                break;

            case "BitCheck.Controls.DriveCard.TpmVersion":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "TpmVersion", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_26_DriveCard_TpmVersion;
                    newXamlMember.Setter = set_26_DriveCard_TpmVersion;
                }
                break;

            case "BitCheck.Controls.DriveCard.EncryptionType":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "EncryptionType", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_27_DriveCard_EncryptionType;
                    newXamlMember.Setter = set_27_DriveCard_EncryptionType;
                }
                break;

            case "BitCheck.Controls.DriveCard.LastBackupDate":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "LastBackupDate", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_28_DriveCard_LastBackupDate;
                    newXamlMember.Setter = set_28_DriveCard_LastBackupDate;
                }
                break;

            case "BitCheck.Controls.DriveCard.RecoveryKey":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "RecoveryKey", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_29_DriveCard_RecoveryKey;
                    newXamlMember.Setter = set_29_DriveCard_RecoveryKey;
                }
                break;

            case "BitCheck.Controls.DriveCard.RecoveryKeyId":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "RecoveryKeyId", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_30_DriveCard_RecoveryKeyId;
                    newXamlMember.Setter = set_30_DriveCard_RecoveryKeyId;
                }
                break;

            case "BitCheck.Controls.DriveCard.HasBackup":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "HasBackup", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_31_DriveCard_HasBackup;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            case "BitCheck.Controls.DriveCard.ConversionStatus":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "ConversionStatus", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_32_DriveCard_ConversionStatus;
                    newXamlMember.Setter = set_32_DriveCard_ConversionStatus;
                }
                break;

            case "BitCheck.Controls.DriveCard.ProtectionStatus":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "ProtectionStatus", "String");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_33_DriveCard_ProtectionStatus;
                    newXamlMember.Setter = set_33_DriveCard_ProtectionStatus;
                }
                break;

            case "BitCheck.Controls.DriveCard.IsUnknown":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsUnknown", "Boolean");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_34_DriveCard_IsUnknown;
                    newXamlMember.Setter = set_34_DriveCard_IsUnknown;
                }
                break;

            case "BitCheck.Controls.DriveCard.IsCompact":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsCompact", "Boolean");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_35_DriveCard_IsCompact;
                    newXamlMember.Setter = set_35_DriveCard_IsCompact;
                }
                break;

            case "BitCheck.Controls.DriveCard.IsCritical":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsCritical", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_36_DriveCard_IsCritical;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            case "BitCheck.Controls.DriveCard.NeedsBackup":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "NeedsBackup", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("BitCheck.Controls.DriveCard");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_37_DriveCard_NeedsBackup;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.Content":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Content", "Object");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_38_InfoBar_Content;
                    newXamlMember.Setter = set_38_InfoBar_Content;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.IsOpen":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsOpen", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_39_InfoBar_IsOpen;
                    newXamlMember.Setter = set_39_InfoBar_IsOpen;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.Severity":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Severity", "Microsoft.UI.Xaml.Controls.InfoBarSeverity");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_40_InfoBar_Severity;
                    newXamlMember.Setter = set_40_InfoBar_Severity;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.IsClosable":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsClosable", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_41_InfoBar_IsClosable;
                    newXamlMember.Setter = set_41_InfoBar_IsClosable;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.ActionButton":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "ActionButton", "Microsoft.UI.Xaml.Controls.Primitives.ButtonBase");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_42_InfoBar_ActionButton;
                    newXamlMember.Setter = set_42_InfoBar_ActionButton;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonCommand":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "CloseButtonCommand", "System.Windows.Input.ICommand");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_43_InfoBar_CloseButtonCommand;
                    newXamlMember.Setter = set_43_InfoBar_CloseButtonCommand;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonCommandParameter":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "CloseButtonCommandParameter", "Object");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_44_InfoBar_CloseButtonCommandParameter;
                    newXamlMember.Setter = set_44_InfoBar_CloseButtonCommandParameter;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonStyle":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "CloseButtonStyle", "Microsoft.UI.Xaml.Style");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_45_InfoBar_CloseButtonStyle;
                    newXamlMember.Setter = set_45_InfoBar_CloseButtonStyle;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.ContentTemplate":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "ContentTemplate", "Microsoft.UI.Xaml.DataTemplate");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_46_InfoBar_ContentTemplate;
                    newXamlMember.Setter = set_46_InfoBar_ContentTemplate;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.IconSource":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IconSource", "Microsoft.UI.Xaml.Controls.IconSource");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_47_InfoBar_IconSource;
                    newXamlMember.Setter = set_47_InfoBar_IconSource;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.IsIconVisible":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsIconVisible", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_48_InfoBar_IsIconVisible;
                    newXamlMember.Setter = set_48_InfoBar_IsIconVisible;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.Message":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Message", "String");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_49_InfoBar_Message;
                    newXamlMember.Setter = set_49_InfoBar_Message;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.TemplateSettings":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_50_InfoBar_TemplateSettings;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            case "Microsoft.UI.Xaml.Controls.InfoBar.Title":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Title", "String");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_51_InfoBar_Title;
                    newXamlMember.Setter = set_51_InfoBar_Title;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Children", "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_52_TreeViewNode_Children;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Content", "Object");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_53_TreeViewNode_Content;
                    newXamlMember.Setter = set_53_TreeViewNode_Content;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Depth", "Int32");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_54_TreeViewNode_Depth;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "HasChildren", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_55_TreeViewNode_HasChildren;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "HasUnrealizedChildren", "Boolean");
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_56_TreeViewNode_HasUnrealizedChildren;
                    newXamlMember.Setter = set_56_TreeViewNode_HasUnrealizedChildren;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "IsExpanded", "Boolean");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = newXamlMember;
                    newXamlMember.SetIsDependencyProperty();
                    newXamlMember.Getter = get_57_TreeViewNode_IsExpanded;
                    newXamlMember.Setter = set_57_TreeViewNode_IsExpanded;
                }
                break;

            case "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
                {
                    var newXamlMember = new global::BitCheck.BitCheck_XamlTypeInfo.XamlMember(this, "Parent", "Microsoft.UI.Xaml.Controls.TreeViewNode");
                    
                    var xamlUserType = (global::BitCheck.BitCheck_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = newXamlMember;
                    newXamlMember.Getter = get_58_TreeViewNode_Parent;
                    newXamlMember.SetIsReadOnly();
                }
                break;

            }
            return xamlMember;
        }
    }
}
