using UnityEngine;

/// <summary>
/// Finds characters on the board by distance on x and z.
/// </summary>
public static class MyCollision
{
    /// <summary>
    /// The nearest character still on the board within radius of position, else null.
    /// </summary>
    public static Character Scan(Vector3 position, float radius)
    {
        Character near = null;
        float nearDistance = radius;
        foreach (Character character in Character.listCharacters) {
            Vector3 pos = character.RetVector3;
            float d = Vector3.Distance(new Vector3(pos.x, 0, pos.z), new Vector3(position.x, 0, position.z));
            if (d <= nearDistance && character != null) {
                near = character;
                nearDistance = d;
            }
        }
        return near;
    }
}
