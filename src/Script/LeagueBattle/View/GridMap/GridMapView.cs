/*
 * When the view starts, clones the hidden template once for each entry in the map model's mapGrids
 * and keeps the clones by grid index. It registers the control's notification handler before
 * sending MapViewLoadOk, so the control hears of the load only after every grid exists.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.LeagueBattle;
using Assets.Scripts.LeagueBattle.Event;
using Assets.Scripts.LeagueBattle.Model;
using Assets.Scripts.LeagueBattle.View.GridMap;
using UnityEngine;

namespace Script.LeagueBattle.View.GridMap
{
    /// <summary>
    /// The battle map: one grid view a grid of the map model, made from the template. It tells the
    /// control when the map is loaded.
    /// </summary>
    public class GridMapView : BaseComponet
    {
        public GridItemView gridTemplate;

        private Dictionary<int, GridItemView> gridViews = new Dictionary<int, GridItemView>();

        void Awake()
        {
            // Awake runs before Start, so the template is already hidden when it is cloned. Each
            // clone is activated on its own.
            gridTemplate.gameObject.SetActive(false);
        }

        void Start()
        {
            addNotify(BaseApp.GetControl(gameObject).OnNotification);
            GridMapModel mapModel = BaseApp.GetModel(gameObject).mapModel;
            foreach (DictionaryEntry entry in mapModel.mapGrids)
            {
                // The cast unboxes the key, so mapGrids keys must be boxed ints or this throws.
                int index = (int)entry.Key;
                GameObject grid = CreateUtils.CreateByPrefab(gridTemplate.gameObject, transform, true);
                grid.name = "GridItem" + index;
                grid.SetActive(true);
                GridItemView view = grid.GetComponent<GridItemView>();
                view.init(index, mapModel.warTableData[index]);
                gridViews[index] = view;
            }
            notify(NormalEventArgs.GetInstance(NormalEventArgs.Action.MapViewLoadOk));
        }

        public GridItemView getGridItemView(int gridIndex)
        {
            GridItemView view;
            gridViews.TryGetValue(gridIndex, out view);
            // TryGetValue leaves view null for an unknown index, so callers get null rather than
            // an exception.
            return view;
        }
    }
}
