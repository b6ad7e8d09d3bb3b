/// <summary>
/// Plain data for one friend entry: name, number, creature, status, last connection and medals.
/// </summary>
public class Friend
{
    public string FriendName { set; get; }
    public int FriendNo { get; set; }
    public Creature FriendChar { get; set; }
    public bool IsFriend { get; set; }
    public double LastConnect { get; set; }
    public int FriendMedal { get; set; }

    public Friend()
    {
    }
}
