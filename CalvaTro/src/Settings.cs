using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[SerializableAttribute()]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
[XmlTypeAttribute(AnonymousType=true)]
[XmlRootAttribute(Namespace="", IsNullable=false)]
public class Settings {
    
    private SettingsConfiguration configurationField;

    public SettingsConfiguration Configuration {
        get {
            return this.configurationField;
        }
        set {
            this.configurationField = value;
        }
    }
}

[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[SerializableAttribute()]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
[XmlTypeAttribute(AnonymousType=true)]
public class SettingsConfiguration {
    
    private SettingsConfigurationModule[] pagesField;
    
    private SettingsConfigurationModule[] pagePartsField;
    
    private SettingsConfigurationMenuItem[] menuItemsField;
    
    private string sectionField;
    
    [XmlArrayItemAttribute("Module", IsNullable=false)]
    public SettingsConfigurationModule[] Pages {
        get {
            return this.pagesField;
        }
        set {
            this.pagesField = value;
        }
    }
    
    [XmlArrayItemAttribute("Module", IsNullable=false)]
    public SettingsConfigurationModule[] PageParts {
        get {
            return this.pagePartsField;
        }
        set {
            this.pagePartsField = value;
        }
    }
    
    [XmlArrayItemAttribute("MenuItem", IsNullable=false)]
    public SettingsConfigurationMenuItem[] MenuItems {
        get {
            return this.menuItemsField;
        }
        set {
            this.menuItemsField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public string section {
        get {
            return this.sectionField;
        }
        set {
            this.sectionField = value;
        }
    }
}

[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[SerializableAttribute()]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
[XmlTypeAttribute(AnonymousType=true)]
public class SettingsConfigurationMenuItem {
    
    private string idField;
    
    private string captionField;
    
    private string parentField;

    private string actionField;

    private string moduleIdField;

    private string parametersField;

    private byte beginGroupField;

    private bool beginGroupFieldSpecified;

    private string shortcutField;
    
    [XmlAttributeAttribute()]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public string caption {
        get {
            return this.captionField;
        }
        set {
            this.captionField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public string parent {
        get {
            return this.parentField;
        }
        set {
            this.parentField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public string action {
        get {
            return this.actionField;
        }
        set {
            this.actionField = value;
        }
    }

    [XmlAttributeAttribute()]
    public string moduleId {
        get {
            return this.moduleIdField;
        }
        set {
            this.moduleIdField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public string parameters {
        get {
            return this.parametersField;
        }
        set {
            this.parametersField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public byte beginGroup {
        get {
            return this.beginGroupField;
        }
        set {
            this.beginGroupField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool beginGroupSpecified {
        get {
            return this.beginGroupFieldSpecified;
        }
        set {
            this.beginGroupFieldSpecified = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public string shortcut {
        get {
            return this.shortcutField;
        }
        set {
            this.shortcutField = value;
        }
    }
}
