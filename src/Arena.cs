/*
 * Tracks a user's arena entries, rounds and reward state, and decides whether the next entry costs
 * the normal stamina price or a cash price. Settings come from client data and are cached in
 * static fields shared by every Arena. The daily count and max round load the first time they are
 * read, with int.MinValue marking "not loaded yet". The reward, the cash price values and both
 * stamina prices load in the first constructor call, so cash prices are only right after an Arena
 * has been built.
 */
using UnityEngine;

public class Arena
{
    public bool IsArenaDraftReward { get; set; }

    public int UserArenaCount { get; set; }
    public int UserArenaRound { get; set; }
    public int UserArenaResultReward { get; set; }

    private int _ArenaResultReward;

    private static int ArenaDailyCount = int.MinValue;
    private static int ArenaMaxRound = int.MinValue;
    private static int ArenaCashPriceValueA = int.MinValue;
    private static int ArenaCashPriceValueB;
    private static float ArenaCashPriceRate;
    private static CommonObj _ArenaReward;

    public CommonObj ArenaReward
    {
        get
        {
            return _ArenaReward;
        }
    }

    public int MaxInCount
    {
        get
        {
            if (ArenaDailyCount == int.MinValue)
            {
                // int.Parse throws if the ArenaDailyCount value is missing or not a number.
                ArenaDailyCount = int.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("ArenaDailyCount"));
            }
            // AddCount raises the daily limit, so 5 daily entries with AddCount 2 allow 7.
            return ArenaDailyCount + AddCount;
        }
    }

    public class ArenaStmina
    {
        private Item.ENUM_ITEM_BUY_TYPE _StaminaType;
        private int _Price;

        protected ArenaStmina() { }
        public ArenaStmina(Item.ENUM_ITEM_BUY_TYPE StaminaType, int Price)
        {
            _StaminaType = StaminaType;
            _Price = Price;
        }

        public Item.ENUM_ITEM_BUY_TYPE StaminaType
        {
            get
            {
                return _StaminaType;
            }
        }

        public int Price(int UserLevel)
        {
            switch (StaminaType)
            {
                case Item.ENUM_ITEM_BUY_TYPE.CASH:
                    // Example with ValueB 50, level 30 and ValueA 1000: (50 + 30) / 100 * 1000 =
                    // 800 before rounding.
                    int rePrice = Mathf.FloorToInt(((float)(Arena.ArenaCashPriceValueB + UserLevel) / (Arena.ArenaCashPriceValueB * 2)) * Arena.ArenaCashPriceValueA);

                    // Rounds to the nearest ten with halves going up, so 803 becomes 800 and 805
                    // becomes 810.
                    int priceDigitTar = rePrice % 10;
                    rePrice -= priceDigitTar;

                    if (priceDigitTar >= 5)
                        rePrice += 10;

                    // The cash rate scales the rounded price and the result is floored, so 810 at
                    // rate 1.5 gives 1215.
                    return Mathf.FloorToInt((rePrice) * Arena.ArenaCashPriceRate);
            }
            // Any non-cash buy type returns the fixed price from client data and ignores the
            // level.
            return _Price;
        }
    }

    private static ArenaStmina Stamina;
    private static ArenaStmina CashStamina;

    public Arena()
    {
        // A null reward marks that the reward item and both cash price values still need loading
        // from client data.
        if (_ArenaReward == null)
        {
            SimpleJSON.JSONNode ClientData = SimpleJSON.JSON.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("ArenaReward"));
            int cashPriceValueB = int.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("ArenaRewardA"));
            _ArenaReward = SingleInstance<GameManager>.Instance.makeItem(ClientData[1].AsInt);
            ArenaCashPriceValueA = ClientData[2].AsInt;
            ArenaCashPriceValueB = cashPriceValueB;
        }

        if (Stamina == null)
        {
            SimpleJSON.JSONNode data = SimpleJSON.JSON.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("ArenaStamina"));

            // ArenaStamina client data is an array holding the buy type name and then the price.
            Item.ENUM_ITEM_BUY_TYPE item_buy_type = Item.getItemBuyType(data[0].Value);
            int staminaPrice = data[1].AsInt;
            Stamina = new ArenaStmina(item_buy_type, staminaPrice);
        }

        if (CashStamina == null)
        {
            CashStamina = new ArenaStmina(Item.ENUM_ITEM_BUY_TYPE.CASH, 0);
            // The 0 price given to the cash stamina is never returned, because Price computes
            // every cash price from the static values.
            ArenaCashPriceRate = float.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("ArenaStaminaCash"));
        }
    }

    public ArenaStmina ArenaStaminaData
    {
        get
        {
            // Uses the same test as IsEnableArena, so the cash stamina applies only once the free
            // entries are used up.
            if (UserArenaCount < MaxInCount)
                return Stamina;
            else
                return CashStamina;
        }
    }

    public int RemainCount
    {
        get
        {
            // Turns negative once UserArenaCount passes MaxInCount.
            return MaxInCount - UserArenaCount;
        }
    }

    public int AddCount { get; set; }

    public bool IsEnableArena
    {
        get
        {
            // Entries are free while the daily limit (with AddCount) is not used up.
            return UserArenaCount < MaxInCount;
        }
    }

    public bool IsNextRound
    {
        get
        {
            if (ArenaMaxRound == int.MinValue)
            {
                ArenaMaxRound = int.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("ArenaMaxRound"));
            }
            // With ArenaMaxRound 3, rounds 0 to 2 allow another round.
            return UserArenaRound < ArenaMaxRound;
        }
    }
}
