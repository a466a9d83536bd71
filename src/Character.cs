using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A walker on the board that lasers and mines can remove; teleports stop, hide and protect it.
/// </summary>
public class Character : Moving
{
    // The characters on the board, for MyCollision.Scan.
    internal static List<Character> listCharacters = new List<Character>();

    public bool Stop;
    public bool Immortality;

    protected override void Awake()
    {
        base.Awake();
        listCharacters.RemoveAll(c => c == null);
        listCharacters.Add(this);
    }

    protected override void Update()
    {
        if (!Stop) {
            base.Update();
        }
    }

    public float RetXf
    {
        get { return _transform.position.x; }
    }
    public float RetZf
    {
        get { return _transform.position.z; }
    }
    public Vector3 RetVector3
    {
        get { return _transform.position; }
    }
    public bool ShowCharacter
    {
        set {
            foreach (Renderer item in GetComponentsInChildren<Renderer>()) {
                item.enabled = value;
            }
        }
    }

    /// <summary>
    /// False while immortal; else takes the character off the board at once and destroys it.
    /// </summary>
    public virtual bool RemoveCharacter()
    {
        if (Immortality) {
            return false;
        }
        listCharacters.Remove(this);
        Destroy(gameObject);
        return true;
    }
}
