/*
 * Remembers which ItemsArray slot holds this object, set by SetMyArray, and hands that id back in
 * ReturnToArray.
 */
using UnityEngine;

public class ArrayItem : MonoBehaviour, IArrayItem {

    private ItemsArray myArray;

    private int id= -1;

    public void ReturnToArray()
    {
        myArray.ReturnToArray(id);
    }

    public void SetMyArray(int my_id, ItemsArray array)
    {
        id = my_id;
        myArray = array;
    }
}
