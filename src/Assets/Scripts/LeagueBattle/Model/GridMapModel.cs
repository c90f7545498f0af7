/*
 * Builds the hex board from the territory war table and answers questions about its geometry. The
 * constructor reads rows, cols and a '~'-separated cell list from the JSON in the first row. It
 * makes a GridItemModel for each cell not marked -10, then links each cell to its neighbours.
 * Cells are numbered column by column, and each pair of columns spans len = rows * 2 - 1 indices:
 * a full column of rows cells, then a short one of rows - 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.LeagueBattle.Model;
using System.Collections;
using Script.LeagueBattle.Model;
using CellularChessBoard.Algorithm;
using Packet;

namespace Assets.Scripts.LeagueBattle.Model
{
    public class GridMapModel
    {
        /// <summary>
        /// Keyed by boxed cell index; holes are absent, so looking up a hole or -1 gives null.
        /// </summary>
        public Hashtable mapGrids;
		public string mapAssetId;
		public TerritoryWarData[] warTableData;
        public GridMapModel()
        {
			warTableData = TeldatiaModuleManager.dataModule.LoadSourceData<TerritoryWarData>();
			// The first table row holds the map JSON, and the second row's mapData is the map
			// asset id.
			Hashtable jsonData = (Hashtable)MiniJSON.jsonDecode(warTableData[0].mapData);
			rows = int.Parse(jsonData["Rows"].ToString());
			cols = int.Parse(jsonData["Cols"].ToString());
			// Each short column loses one cell: rows 5 and cols 4 give len 9 and total 18.
			total = rows * cols - cols / 2;
			len = rows * 2 - 1;
            mapGrids = new Hashtable();
			int count = GetGridCount();
			mapAssetId = warTableData[1].mapData;
			string[] columns = jsonData["Map"].ToString().Split('~');
			for (int i=0;i<count;i++)
			{
				string[] items = columns[i].Split(',');
				// A type of -10 marks a hole with no cell. Any other entry gives type, node data
				// id and class, and its cell takes the table row with the same index.
				if(int.Parse(items[0]) != -10)
				{
					Script.LeagueBattle.Model.GridItemModel itemModel = new Script.LeagueBattle.Model.GridItemModel(this, warTableData[i], i);
					itemModel.gridType = int.Parse(items[0]);
					itemModel.gridNodeDataId = int.Parse(items[1]);
					itemModel.gridClass = int.Parse(items[2]);
					mapGrids.Add(i,itemModel);
				}
			}

			// Neighbours are linked in a second pass because a cell's lookup needs the later cells
			// to be in mapGrids already.
			foreach (DictionaryEntry dic in mapGrids)
			{
				Script.LeagueBattle.Model.GridItemModel g = ((Script.LeagueBattle.Model.GridItemModel)dic.Value);
				g.initNeightBor ();
			}
        }

        public int total { get; private set; }

        public int len { get; private set; }

        public int rows { get; private set; }

        public int cols { get; private set; }

        public int GetGridCount()
        {
            return rows * cols - cols / 2;
        }

        /// <summary>
        /// Returns the i for which (Edge)i leads from index1 to index2, or -1 if they are not
        /// adjacent; an index2 of -1 matches the first missing side.
        /// </summary>
        public int GetRelativeDir(int index1, int index2)
        {
            int[] nodes = FindNeighbors(index1);
            for (int i = 0; i < nodes.Length; ++i)
            {
                if (nodes[i] == index2)
                {
                    return i;
                }
            }
            return -1;
        }

        public bool IsEven(int index)
        {
            // True for the short column of each pair and IsOdd for the full one; with rows 5,
            // index 7 is short and index 11 is full.
            return index % len >= rows;
        }

        public bool IsOdd(int index)
        {
            return index % len < rows;
        }

        public int ParseColumnIndex(int index)
        {
            // Example with rows 5: index 7 is column 0 * 2 + 1 = 1, and ParseRowIndex gives 7 % 9
            // % 5 = 2.
            return (index / len) * 2 + (IsEven(index) ? 1 : 0);
        }

        public int ParseRowIndex(int index)
        {
            int i = index % len;

            return i % rows;
        }
        public List<Script.LeagueBattle.Model.GridItemModel> FindNeighborModels(int index)
        {
            List<Script.LeagueBattle.Model.GridItemModel> nodes = new List<Script.LeagueBattle.Model.GridItemModel>();

            // Off-board sides and holes are left out, so the list holds up to six cells.
            for (byte i = 0; i < 6; ++i)
            {
                int j = GetNextNodeIndex(index, (Edge)i);
                Script.LeagueBattle.Model.GridItemModel item = (Script.LeagueBattle.Model.GridItemModel)mapGrids[j];
                if (item != null)
                {
                    nodes.Add(item);
                }
            }
            return nodes;
        }
        public int[] FindNeighbors(int index)
        {
            int[] nodes = new int[6];

            for (byte i = 0; i < 6; ++i)
            {
                nodes[i] =  GetNextNodeIndex(index, (Edge)i);
            }
            return nodes;
        }

        public bool IsLeft(int index)
        {
            return index < rows;
        }
        public bool IsRight(int index)
        {
            return ParseColumnIndex(index) >= cols - 1;
        }
        public bool IsTop(int index)
        {
            int n = index % len;
            // Tests for the first cell of a column: n is 0 in a full column and rows in a short
            // one. IsBottom likewise tests for a column's last cell.
            return n == 0 || n == rows;
        }
        public bool IsBottom(int index)
        {
            int n = index % len;
            return n == rows - 1 || n == len - 1;
        }

        public int GetNextNodeIndex(int index, Edge dir)
        {
            switch (dir)
            {
                // Up and Down step by one within a column, and adding or subtracting rows or rows
                // - 1 reaches the staggered neighbour. With rows 5, index 7 gets Up 6, Down 8,
                // LeftUp 2, LeftDown 3, RightDown 12 and RightUp 11.
                case Edge.Up:
                    {
                        if (IsTop(index))
                        {
                            return -1;
                        }
                        return index - 1;
                    }
                case Edge.Down:
                    {
                        if (IsBottom(index))
                        {
                            return -1;
                        }
                        return index + 1;
                    }
                case Edge.LeftUp:
                    {
                        if (IsLeft(index))
                        {
                            return -1;
                        }
                        // A full column reaches past its short neighbours, so its top cell has no
                        // upper-side neighbours and its bottom cell no lower-side ones.
                        if (IsTop(index) && IsOdd(index))
                        {
                            return -1;
                        }
                        return index - (rows);
                    }
                case Edge.LeftDown:
                    {
                        if (IsLeft(index))
                        {
                            return -1;
                        }
                        if (IsBottom(index) && IsOdd(index))
                        {
                            return -1;
                        }
                        return index - (rows) + 1;
                    }
                case Edge.RightDown:
                    {
                        if (IsRight(index))
                        {
                            return -1;
                        }
                        if (IsBottom(index) && IsOdd(index))
                        {
                            return -1;
                        }
                        return index + (rows);
                    }
                case Edge.RightUp:
                    {
                        if (IsRight(index))
                        {
                            return -1;
                        }
                        if (IsTop(index) && IsOdd(index))
                        {
                            return -1;
                        }
                        return index + (rows) - 1;
                    }
            }
            return -1;
        }
    }
}
