/// <summary>
/// A list of materials to sell, each row a Cell_Material.
/// </summary>
public class MaterialListCtrl
{
    /// <summary>
    /// A material of the bag with the amount chosen to sell; rows keep the choice here, not in the
    /// cell that shows it.
    /// </summary>
    public class Item_Material
    {
        public Item item;
        public int SelectedCnt { get; set; }
    }
}
