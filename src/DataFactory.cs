using System;
using System.Reflection;

/// <summary>
/// Makes one table row from a line of its settings sheet: the values are tab-separated, one for
/// each public field of the row's class in declaration order. Fields that link to another table
/// are left empty here; DataRelative fills them. Array values are comma-separated; in a text, \n
/// stands for a line break.
/// </summary>
public static class DataFactory
{
    public static object Create(string fileName, string line)
    {
        Type type = typeof(DataFactory).Assembly.GetType(fileName);
        object row = Activator.CreateInstance(type);
        string[] values = line.Split('\t');
        FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 0; i < fields.Length && i < values.Length; i++)
        {
            if (values[i].Length > 0)
            {
                fields[i].SetValue(row, Parse(fields[i].FieldType, values[i]));
            }
        }
        return row;
    }

    static object Parse(Type type, string value)
    {
        if (type.IsArray)
        {
            string[] items = value.Split(',');
            Array array = Array.CreateInstance(type.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                array.SetValue(Parse(type.GetElementType(), items[i]), i);
            }
            return array;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, value);
        }
        if (type == typeof(string))
        {
            return value.Replace("\\n", "\n");
        }
        if (type == typeof(bool))
        {
            return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
        return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
