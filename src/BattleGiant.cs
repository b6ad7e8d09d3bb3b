/*
 * Keeps the current giant boss: its creature stats, current HP, end time, levels and piece reward,
 * plus the daily try count, all filled from server JSON by setBattleGiantData. A changed
 * giant_time means a new giant, so everything is rebuilt; otherwise only the HP is refreshed. A
 * negative stored HP stands for full HP.
 */
using SimpleJSON;
public class BattleGiant
{
	public BattleGiant ()
	{
	}

	private Giant _TargetGiant;

	public Giant TargetGiant
	{
		get
		{
			return _TargetGiant;
		}
	}
	
	private int _GiantNowHp;
	private int _GiantPieceRewardCount;
    private double _GiantRemainTime;

    public double GiantRemainTime
    {
        get
        {
            // Stored end time minus NowTime, which turns negative after the end.
            return _GiantRemainTime - SingleInstance<GameManager>.Instance.NowTime;
        }
    }

	private Creature _TargetGiantCreature;

	public Creature TargetGiantCreature
	{
		get
		{
			return _TargetGiantCreature;
		}
	}
	
	public int GiantNowHp
	{
		get
		{
            // With a stored HP of -1 and a creature HP of 5000, this returns 5000.
            return _GiantNowHp >= 0 ? _GiantNowHp : _TargetGiantCreature.mAbility.nHp;
		}
	}

    public bool IsNewGiant
    {
        get
        {
            // A new giant is due when IsAbleContent(11, false) passes and either the stored HP is
            // negative or the time has run out.
            return SingleInstance<TutorialManager>.Instance.IsAbleContent(11, false) && (_GiantNowHp < 0 || GiantRemainTime < 0);
        }
    }

	private int _GiantDailyTryCount;
	public int GiantDailyTryCount
	{
		get
		{
			return _GiantDailyTryCount;
		}
	}

	public int GiantMaxHp
	{
		get
		{
			return _TargetGiantCreature.mAbility.nHp;
		}
	}

	public int GiantPieceRewardCount
	{
		get
		{
			return _GiantPieceRewardCount;
		}
	}

    private int _GiantMaxLevel;
    public int GiantMaxLevel
    {
        get
        {
            return _GiantMaxLevel;
        }
    }
    private int _GiantCurrentLevel;
    public int GiantCurrentLevel
    {
        get
        {
            return _GiantCurrentLevel;
        }
    }

	public void setBattleGiantData(JSONNode data)
	{
		JSONNode giantData = data["giant_data"];
		JSONNode dCount = data["d_count"];
		double NewGiantTime = giantData ["giant_time"].AsDouble;

        // The stored time starts at 0, so the first call rebuilds everything unless the server
        // sends 0.
        if (_GiantRemainTime != NewGiantTime)
		{
			_TargetGiant = new Giant(giantData ["giant_no"].AsInt);
            _GiantRemainTime = NewGiantTime;
			_GiantNowHp = giantData ["giant_now_hp"].AsInt;

			_TargetGiantCreature = new Creature (giantData ["creature_no"].AsInt);
            _TargetGiantCreature.setData(giantData["creature_no"].AsInt, giantData["creature_no"].AsInt, giantData["giant_battle_point"].AsInt,1,1,1, -1);
			_GiantPieceRewardCount = giantData ["giant_piece_reward"].AsInt; 

		    _GiantMaxLevel = giantData["giant_max_level"].AsInt;
		    _GiantCurrentLevel = giantData["giant_now_level"].AsInt;
		}
        else
        {
            _GiantNowHp = giantData["giant_now_hp"].AsInt;
        }

        // Without d_count, the try count keeps its previous value.
        if (dCount != null)
        {
            _GiantDailyTryCount = dCount.AsInt;
        }
	}
}
