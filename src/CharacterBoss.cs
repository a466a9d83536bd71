using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The boss; of it these files only keep the level's list of units it can destroy.
/// </summary>
public class CharacterBoss : Character
{
    private static List<IBossDestructions> listDestructions = new List<IBossDestructions>();

    public static void AddListDestructions(IBossDestructions unit)
    {
        // Units of an earlier level are destroyed by now and leave the list.
        listDestructions.RemoveAll(item => (item as Object) == null);
        listDestructions.Add(unit);
    }
}
