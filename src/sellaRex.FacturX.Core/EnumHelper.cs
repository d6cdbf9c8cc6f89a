/*
 * Maps enum members to and from the names set by their XmlEnum attributes, using reflection over
 * the enum's public static fields, so text read from or written to XML can be matched to enum
 * members.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core;

public static class EnumHelper
{
    public static string? GetXmlEnumValue<T>(T enumValue) where T : Enum
    {
        // GetField looks the member up by the text of ToString, so a value that names no single
        // member, such as a cast integer or a combination of flags, gives null and the method
        // returns null.
        var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
        if (fieldInfo == null)
            return null;

        var attributes = (XmlEnumAttribute[])fieldInfo.GetCustomAttributes(typeof(XmlEnumAttribute), false);
        if (attributes.Length == 0)
            return enumValue.ToString();

        return attributes[0].Name;
    }

    public static T? GetEnumFromXmlValue<T>(string xmlValue) where T : Enum
    {
        // Find the enum type's fields
        var enumType = typeof(T);
        foreach (var field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var attribute = Attribute.GetCustomAttribute(field, typeof(XmlEnumAttribute)) as XmlEnumAttribute;
            // The comparison is ordinal and case-sensitive, against the XmlEnum name or, when
            // there is no attribute, the field name; the first matching field wins.
            if ((attribute?.Name ?? field.Name) == xmlValue)
            {
                var value = field.GetValue(null);
                if (value != null)
                    return (T)value;
            }
        }
        // No match gives default(T), which for an enum is its zero value rather than null, so a
        // miss looks the same as a member whose value is zero.
        return default;
    }
}
