/*
 * A View subclass whose empty Awake adds no behaviour of its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Map = System.Collections.Hashtable;
using List = System.Collections.ArrayList;
using Assets.Scripts.LeagueBattle.Model;
using System.Collections;
using CellularChessBoard.Algorithm;
using Packet;
using Script.LeagueBattle.Model;

public class LeagueBattleView2 : View
{
    public void Awake()
    {
       
    }
}
