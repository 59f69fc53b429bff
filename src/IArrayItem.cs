/// <summary>
/// Array item interface. 
/// <remarks>Interface must be derived from every IArrayItem</remarks>
/// </summary>
public interface IArrayItem
{
    void ReturnToArray();
    /// <summary>
    /// Gives the item its id and owning array.
    /// </summary>
    void SetMyArray(int my_id, ItemsArray my_array);
}
