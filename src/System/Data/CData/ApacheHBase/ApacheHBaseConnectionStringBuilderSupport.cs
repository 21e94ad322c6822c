using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;

namespace System.Data.CData.ApacheHBase {
  /// <summary>The values a setting accepts, as one comma-separated string.</summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class CandidateValueAttribute : Attribute {
    public CandidateValueAttribute(string values) { Values = values; }
    public string Values { get; private set; }
  }

  /// <summary>Marks a setting that the property grid always shows.</summary>
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class MyBrowsableAttribute : Attribute {
  }

  /// <summary>Offers a setting's candidate values as a drop-down list.</summary>
  public class ApacheHBaseConnectionStringBuilderConverter : StringConverter {
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
      return context != null && context.PropertyDescriptor.Attributes[typeof(CandidateValueAttribute)] != null;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
      CandidateValueAttribute candidates = (CandidateValueAttribute)context.PropertyDescriptor.Attributes[typeof(CandidateValueAttribute)];
      return new StandardValuesCollection(candidates.Values.Split(','));
    }
  }

  /// <summary>Lists the builder's settings in the property grid by display name.</summary>
  public class ApacheHBaseConnectionStringBuilderPropertySorter : ExpandableObjectConverter {
    public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
      return true;
    }

    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
      PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, attributes);
      List<string> names = new List<string>();
      foreach (PropertyDescriptor property in properties) {
        names.Add(property.Name);
      }
      names.Sort(StringComparer.OrdinalIgnoreCase);
      return properties.Sort(names.ToArray());
    }
  }

  /// <summary>Edits a file path setting as text.</summary>
  public class FileSelector : UITypeEditor {
  }

  /// <summary>Edits a folder path setting as text.</summary>
  public class FolderSelector : UITypeEditor {
  }
}

namespace ApacheHBaseConnector {
  /// <summary>One keyword and its value, read from a connection string.</summary>
  internal class ConnectionStringEntry {
    public string Key;
    public string Value;
  }

  /// <summary>Reads the keyword=value pairs of a connection string, with quoted values.</summary>
  internal class ConnectionStringReader {
    private readonly System.Data.Common.DbConnectionStringBuilder parsed = new System.Data.Common.DbConnectionStringBuilder();
    private readonly List<string> keys = new List<string>();
    private int position;

    public ConnectionStringReader(string text) {
      parsed.ConnectionString = text;
      foreach (string key in parsed.Keys) {
        keys.Add(key);
      }
    }

    public ConnectionStringEntry Next() {
      if (position >= keys.Count) {
        return null;
      }
      string key = keys[position++];
      return new ConnectionStringEntry { Key = key, Value = Convert.ToString(parsed[key]) };
    }
  }

  /// <summary>Writes keyword=value pairs into a connection string, quoting values where needed.</summary>
  internal class ConnectionStringWriter {
    private readonly System.Data.Common.DbConnectionStringBuilder text = new System.Data.Common.DbConnectionStringBuilder();

    public void Add(string key, string value) {
      text[key] = value ?? "";
    }

    public string Build() {
      return text.ConnectionString;
    }
  }
}
