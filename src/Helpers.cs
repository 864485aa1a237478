using UnityEngine;
using System.Collections;

/*
 * Shared helpers: finding objects by tag, and small coroutines that move or turn a transform
 * */
public static class Helpers
{
    public static GameObject GetObjectWithTag(string tag)
    {
        return GameObject.FindWithTag(tag);
    }

    public static GameObject[] GetObjectsWithTag(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag);
    }

    public static bool CheckObjectTag(GameObject obj, string tag)
    {
        return obj.tag == tag;
    }

    /// <summary>
    /// The first descendant of obj with the tag, searched depth first, or null.
    /// </summary>
    public static GameObject GetObjectWithTagInChildren(string tag, GameObject obj)
    {
        foreach (Transform child in obj.transform)
        {
            GameObject found = CheckObjectTag(child.gameObject, tag) ? child.gameObject : GetObjectWithTagInChildren(tag, child.gameObject);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static IEnumerator MoveToPosition(Transform transform, Vector3 target, float seconds)
    {
        Vector3 start = transform.position;
        return Animate(seconds, t => transform.position = Vector3.Lerp(start, target, t));
    }

    public static IEnumerator TurnToDirection(Transform transform, Vector3 direction, float seconds, Vector3 up)
    {
        Quaternion start = transform.rotation;
        Quaternion target = Quaternion.LookRotation(direction, up);
        return Animate(seconds, t => transform.rotation = Quaternion.Lerp(start, target, t));
    }

    //one step a frame over that many seconds; the last step ends exactly at 1
    static IEnumerator Animate(float seconds, System.Action<float> step)
    {
        for (float time = Time.deltaTime; time < seconds; time += Time.deltaTime)
        {
            step(time / seconds);
            yield return null;
        }
        step(1);
    }
}
