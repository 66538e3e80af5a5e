// Replacement for the spell-effects pack: SC_Helper and the script on its spell prefabs, which
// takes the SpawnSpell and FireProjectile messages and places the spell at the position or object
// it is given.
using UnityEngine;

public static class SC_Helper
{
    /// <summary>The first child (at any depth) with the tag, or null.</summary>
    public static GameObject FindChildWithTag(GameObject parent, string tag)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.CompareTag(tag)) return child.gameObject;
            GameObject found = FindChildWithTag(child.gameObject, tag);
            if (found != null) return found;
        }
        return null;
    }
}

public class SC_SpellObject : MonoBehaviour
{
    public void SpawnSpell(object at) { Place(at); }
    public void FireProjectile(object at) { Place(at); }

    void Place(object at)
    {
        if (at is Vector3 pos) transform.position = pos;
        else if (at is Transform t) transform.position = t.position;
        else if (at is GameObject go) transform.position = go.transform.position;
        else if (at is GameObject[] path && path.Length > 0) transform.position = path[0].transform.position;
    }
}
