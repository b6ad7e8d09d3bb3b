/*
 * Abstract base in which each subclass fills itself from JSON through setJsonData; the nested
 * DungeonLevel is built from a JSONNode and keeps its clear point, name, event type and
 * phpFinishBattle protected for subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public abstract class SpecialDungeon
{
    public abstract void setJsonData(JSONNode data);

    public class DungeonLevel
    {
        public DungeonLevel(JSONNode json) { }
        protected int _clearPoint;
        protected string _dungeonName;
        protected DungeonEventType m_EventType;
        protected string phpFinishBattle;
    }
}
