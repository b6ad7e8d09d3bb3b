/*
 * Builds one arena history entry from a JSON array of opponent number, result code and reward
 * count.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class ArenaHistory
{
    public enum ENUM_RESULT_TYPE
    {
        LOSE = 0,
        WIN = 1,
        DRAW = 2,
    }
    protected ArenaHistory() { }
    public ArenaHistory(JSONNode data, List<User> TargetUserList)
    {
        TargetUser = TargetUserList.Find(delegate(User target) { return target.No == data[0].AsInt; });

        if (TargetUser == null)
        {
            // An opponent missing from the list becomes an empty User, so TargetUser is never
            // null.
            TargetUser = new User();
        }

        Result = (ENUM_RESULT_TYPE)data[1].AsInt;
        RewardCount = data[2].AsInt;
    }

    public User TargetUser { get; set; }

    public ENUM_RESULT_TYPE Result { get; set; }

    public int RewardCount { get; set; }


}
