/*
 * Loads settings tables from Resources into a cache keyed by table name, then follows a relation
 * table read from the DataRelative resource to load each table that another table links to. It
 * also shows Mono and Unity heap usage in an on-screen box. LoadData builds rows through
 * DataFactory and caches them. It then asks FindLinkData which field types of the first row's type
 * are keys in the relation table, and loads each of those names in turn. The relation table sits
 * in a static field that Start clears once its two loads are done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;

namespace Assets.Scripts.LeagueBattle
{
    public class KiwiData : MonoBehaviour
    {
        private DataModule dm;

        /// <summary>
        /// One relation row: a source field, the table and key field it refers to, and the key
        /// values from the line after it in DataRelative.
        /// </summary>
        private class FieldRefInfo
        {
            public string[] RefKeyValue;
            public string MyFieldName = string.Empty;
            public string RefToTableClassName = string.Empty;
            public string RefToTableClassFieldName = string.Empty;
        }

        /// <summary>
        /// Maps a table name to the ArrayList of row objects built from it; a name already here is
        /// not loaded again.
        /// </summary>
        private Hashtable cache = new Hashtable();
        private StringBuilder _str = new StringBuilder();
        public float MonoMemUsage;
        public float UnityMemUsage;
        /// <summary>
        /// Relation rows grouped by source table name, built lazily by GetFileRefInfo and shared
        /// across instances; null means not yet read.
        /// </summary>
        private static Dictionary<string, List<FieldRefInfo>> rTable;
        private void Update()
        {
            // Passing true makes GetTotalMemory wait for a collection before measuring; both
            // figures are in megabytes.
            MonoMemUsage = GC.GetTotalMemory(true) / 1024.0f / 1024.0f;
            UnityMemUsage = Profiler.usedHeapSize / 1024.0f / 1024.0f;
        }

        void OnGUI()
        {
            // The builder is reused every frame, and setting Length to 0 empties it without a new
            // allocation.
            _str.Length = 0;
            _str.Append("Memory Usage : \n");
            _str.Append(" - Mono : ");
            _str.Append(string.Format("{0:0.00}", MonoMemUsage));
            _str.Append(" MB\n");
            _str.Append(" - Unity : ");
            _str.Append(string.Format("{0:0.00}", UnityMemUsage));
            _str.Append(" MB\n");
            GUI.Box(new Rect(10f, 10f, 160, 70), string.Empty);
            GUI.Label(new Rect(15f, 15f, 150f, 60f), _str.ToString());
        }

        void Start()
        {
            LoadData("TerritoryWarData");
            LoadData("PartnerData");

            // Dropping the relation table lets it be collected; a later FindLinkData call reads
            // DataRelative again.
            rTable = null;
            GC.Collect();
        }

        public void LoadData(string fileName)
        {
            // This guard also ends the recursion when tables link to each other, because a table
            // is cached before its links are followed.
            if (cache.ContainsKey(fileName))
            {
                return;
            }

            // The resource must exist; a missing asset leaves textAsset null and the next line
            // throws.
            TextAsset textAsset = Resources.Load("AssetBundles/i18n/zhcn/settings/" + fileName, typeof(TextAsset)) as TextAsset;
            string[] lines = TeldatiaTextParser.SplitLines(textAsset.text);
            var list = new ArrayList();

            // The first line is skipped as a header, and each remaining trimmed line becomes one
            // row object.
            var subLines = lines.Skip(1);
            foreach (string i in subLines)
            {
                list.Add(DataFactory.Create(fileName, i.Trim()));
            }

            cache.Add(fileName, list);
            List<string> links = new List<string>();

            // Links come from the runtime type of the first row, so the file needs at least one
            // data row or this indexing throws.
            FindLinkData(links, list[0].GetType());
            foreach (string link in links)
            {
                LoadData(link);
            }
            Debug.Log(cache.Count);
        }

        protected void LoadSettings2(DataModule.SettingTable table)
        {
            // Each sheet is stored as raw split lines rather than as built rows.
            foreach (string name in SettingTables.Names)
            {
                TextAsset textAsset = Resources.Load("AssetBundles/i18n/zhcn/settings/" + name, typeof(TextAsset)) as TextAsset;
                table.sheets.Add(name, TeldatiaTextParser.SplitLines(textAsset.text));
            }

            TextAsset rt = Resources.Load("AssetBundles/i18n/zhcn/settings/DataRelative", typeof(TextAsset)) as TextAsset;
            table.relativeText = DataRelative.ReadLine(rt.text);
        }


        static List<string> ReadLine(string text)
        {
            List<string> list = new List<string>();
            StringReader sr = new StringReader(text);
            // Reads until the reader has no more characters, so blank lines are kept as empty
            // strings.
            while (sr.Peek() != -1)
            {
                list.Add(sr.ReadLine());
            }
            sr.Close();

            return list;
        }

        private static Dictionary<string, List<FieldRefInfo>> GetFileRefInfo()
        {
            if (rTable != null)
            {
                return rTable;
            }

            TextAsset textAsset = Resources.Load("AssetBundles/i18n/zhcn/settings/DataRelative", typeof(TextAsset)) as TextAsset;
            // Lines come in pairs: an even line holds
            // fileName,fieldName,referTableName,referKeyName, and the odd line after it holds the
            // key values. An odd line count makes list[i + 1] run past the end.
            var list = ReadLine(textAsset.text);
            List<string[]> fileDataArray = new List<string[]>();
            List<string[]> refKeyValueArray = new List<string[]>();
            for (int i = 0; i < list.Count; i += 2)
            {
                fileDataArray.Add(list[i].Split(','));
                refKeyValueArray.Add(list[i+1].Split(','));
            }

            rTable = new Dictionary<string,List<FieldRefInfo>>();

            for (int i = 0; i < fileDataArray.Count; i++)
            {
                var fileData = fileDataArray[i];

                string fileName = fileData[0];
                string fieldName = fileData[1];
                string referTableName = fileData[2];
                string referKeyName = fileData[3];


                // Several relation rows for one source table share a single list, in file order.
                if(!rTable.ContainsKey(fileName))
                {
                    rTable.Add(fileName, new List<FieldRefInfo>());
                }

                FieldRefInfo refData = new FieldRefInfo
                {
                    MyFieldName = fieldName,
                    RefToTableClassName = referTableName,
                    RefToTableClassFieldName = referKeyName,
                    RefKeyValue = refKeyValueArray[i],
                };

                rTable[fileName].Add(refData);
            }

            return rTable;
        }

        public static void FindLinkData(List<string> links, Type type)
        {
            var rtable = GetFileRefInfo();
            // GetFields with no flags returns only public fields.
            FieldInfo[] fields = type.GetFields();

            foreach (var f in fields)
            {
                // Type.ToString gives the full name with any namespace, so a relation key matches
                // only if written the same way.
                string fieldType = f.FieldType.ToString();

                if(rtable.ContainsKey(fieldType))
                {
                    // The name here is never null, so FirstOrDefault returning null means it is
                    // not yet listed, and each name is added once.
                    if(links.FirstOrDefault(x => fieldType.Equals(x)) == null)
                    {
                        links.Add(fieldType);
                    }
                }
            }
        }
    }
}
