/*
 * Returns component T from the first direct child whose tag matches, or null; grandchildren are
 * not searched.
 */
using UnityEngine;

public static class _methods
{
    public static T FindComponentInChildWithTag<T> (this Transform parent, string tag) where T : Component
    {
        foreach (Transform tr in parent)
        {
            if (tr.tag == tag)
            {
                return tr.GetComponent<T>();
            }
        }
        return null;
    }
}
