using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Assets.Scripts.LeagueBattle;

/// <summary>
/// The game's data module: loads every settings sheet into typed tables, links the rows that
/// DataRelative names, then creates and initializes the services.
/// </summary>
public class DataModule : DataModule2
{
    /// <summary>
    /// Sheets read as lines, for the synchronous loading of LoadSettings2.
    /// </summary>
    public new class SettingTable
    {
        public List<string> relativeText = null;
        public Dictionary<string, string[]> sheets = new Dictionary<string, string[]>();
    }

    public override IEnumerator Initialize()
    {
        DataModule2.SettingTable table = new DataModule2.SettingTable();
        yield return StartCoroutine(LoadSettings(table));

        Dictionary<string, string[]> sheets = new Dictionary<string, string[]>();
        foreach (KeyValuePair<string, string> sheet in table.sheets)
        {
            sheets[sheet.Key] = TeldatiaTextParser.SplitLines(sheet.Value);
        }
        Build(sheets);
    }

    /// <summary>
    /// The same, at once: the sheets are read from Resources.
    /// </summary>
    public void Initialize2()
    {
        SettingTable table = new SettingTable();
        LoadSettings2(table);
        Build(table.sheets);
    }

    void Build(Dictionary<string, string[]> sheets)
    {
        foreach (KeyValuePair<string, string[]> sheet in sheets)
        {
            Type type = typeof(DataModule).Assembly.GetType(sheet.Key);
            List<object> rows = new List<object>();
            // The first line names the columns.
            string[] lines = sheet.Value;
            for (int i = 1; i < lines.Length; i++)
            {
                rows.Add(DataFactory.Create(sheet.Key, lines[i]));
            }
            Array array = Array.CreateInstance(type, rows.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                array.SetValue(rows[i], i);
            }
            cache[sheet.Key] = array;
        }

        LinkRows();

        InitService();
        foreach (ServiceBase service in mServices)
        {
            service.Initialize();
        }
        isDone = true;
    }

    /// <summary>
    /// Sets each linking field to the row of the other table whose field holds the key listed for
    /// that row in DataRelative (an array field: to the rows of its keys, empty where it has none).
    /// </summary>
    void LinkRows()
    {
        foreach (KeyValuePair<string, List<FieldRefInfo>> relation in GetFileRefInfo())
        {
            Array rows = (Array)cache[relation.Key];
            foreach (FieldRefInfo info in relation.Value)
            {
                Array refRows = (Array)cache[info.RefToTableClassName];
                FieldInfo myField = rows.GetType().GetElementType().GetField(info.MyFieldName);
                FieldInfo refField = refRows.GetType().GetElementType().GetField(info.RefToTableClassFieldName);
                for (int i = 0; i < rows.Length; i++)
                {
                    // An array field lists its keys split by '|'; a row past the listed keys has none.
                    string[] keys = (i < info.RefKeyValue.Length ? info.RefKeyValue[i] : string.Empty).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    Array linked = Array.CreateInstance(refRows.GetType().GetElementType(), keys.Length);
                    for (int k = 0; k < keys.Length; k++)
                    {
                        foreach (object refRow in refRows)
                        {
                            if (refField.GetValue(refRow).ToString() == keys[k])
                            {
                                linked.SetValue(refRow, k);
                                break;
                            }
                        }
                    }
                    if (myField.FieldType.IsArray)
                        myField.SetValue(rows.GetValue(i), linked);
                    else if (keys.Length > 0)
                        myField.SetValue(rows.GetValue(i), linked.GetValue(0));
                }
            }
        }
    }
}
