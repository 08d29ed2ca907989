/*
 * Finds popup window components by type and can show them, loading each window's prefab the first
 * time it is asked for. GetWindow and EnableWindow both run the same steps: check whether the
 * type's prefab has been loaded, load it from Resources under the manager if not, then search the
 * manager's children and every extra root in OtherWindowsManager.additionalRoots. The prefabs
 * dictionary is the only record of what was loaded, keyed by the full type name. EnableWindow then
 * either queues the window in OtherWindowsManager with a priority or turns it on at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ConnectionlessPopupManager : MonoSingleton<ConnectionlessPopupManager>
{
    string folder = "prefabs/MonolithWindows/";
    Dictionary<string, string> prefabs = new Dictionary<string, string>();

    public static T GetWindow<T>()
        where T : Component
    {
        // Only logs when Monolith is missing, then carries on with the lookup.
        if (Monolith.Instance == null)
        {
            Debug.LogError("Monolith is missing");
        }
        if (!(MonoSingleton<ConnectionlessPopupManager>.Instance.FindPrefab<T>()))
        {
            MonoSingleton<ConnectionlessPopupManager>.Instance.LoadPrefab<T>();
        }
        return MonoSingleton<ConnectionlessPopupManager>.Instance.DoGetWindow<T>();
    }

    bool FindPrefab<T>()
        where T : Component
    {
        // Keys use typeof(T).ToString(), which is the full type name, namespace included.
        return prefabs.ContainsKey(typeof(T).ToString());
    }

    void LoadPrefab<T>()
        where T : Component
    {
        string typeName = typeof(T).ToString();
        // The prefab must be named after the full type name and sit under the folder path, e.g.
        // prefabs/MonolithWindows/SomeWindow.
        GameObject prefab = Resources.Load<GameObject>(Path.Combine(folder, typeName));

        if (prefab == null)
        {
            Debug.LogError("CS :: No monolith window prefab found for type " + typeName + ". Skipping LoadPrefab and hoping it exists within some other window root. Check for other errors relating to type " + typeName + ". This might be OK.");
            // The type is not recorded here, so the next request tries the load again before
            // searching the roots.
            return;                
        }

        // Look for GameObjects with the same name because the creation of a game object would stack them and cause all sorts of errors.
        if (transform.Find(prefab.name))
        {
            Debug.LogError(gameObject.name + " (PrefabsFromFolder) - " + prefab.name + " has unfinished edits. Be sure to apply or discard when finished.", transform.Find(prefab.name));
            return;
        }

        // Reached only when the prefab loaded and no child has its name, so each type is added as
        // a child at most once.
        GameObject tInst = NGUITools.AddChild(gameObject, prefab);

        OnLoadedAsset(tInst, prefab);
        prefabs.Add(typeName, typeName);
    }

    void OnLoadedAsset(GameObject go, GameObject prefab)
    {
        Transform trans = go.transform;
        trans.localPosition = prefab.transform.localPosition;
        trans.localRotation = prefab.transform.localRotation;
        trans.localScale = prefab.transform.localScale;
        // The layer comes from this manager's parent, so the manager must sit under a parent
        // transform.
        go.layer = this.transform.parent.gameObject.layer;
        go.name = prefab.name;
    }

    private T DoGetWindow<T>()
        where T : Component
    {
        // The search includes inactive children, because windows stay inactive until they are
        // shown.
        Component[] comp = gameObject.GetComponentsInChildren(typeof(T), true);
        Component result = null;

        if (comp.Length == 1)
        {
            result = comp[0];
        }
        else if (comp.Length > 1)
        {
            Debug.LogWarning("ConnectionlessPopupManager: Found " + comp.Length + " '" +
                typeof(T).Name + "s on main root when searching. There should be no more than 1.", gameObject);
            return comp[0] as T;
        }
        // A single match on the main root does not stop the search; if an extra root also holds
        // exactly one, that later match replaces it.
        foreach (GameObject g in OtherWindowsManager.Instance.additionalRoots)
        {
            comp = g.GetComponentsInChildren(typeof(T), true);
            if (comp.Length == 1)
            {
                result = comp[0];
            }
            else if (comp.Length > 1)
            {
                Debug.LogWarning("ConnectionlessPopupManager: Found " + comp.Length + " '" +
                    typeof(T).Name + "s on other root when searching. There should be no more than 1.", g);
                return comp[0] as T;
            }
        }
        
        if (!result)
        {
            Debug.LogWarning("ConnectionlessPopupManager: Did not find any " + typeof(T).Name + " types when searching. Add one as a child of ConnectionlessPopupManager please.", gameObject);
            // Returns null, which EnableWindow checks before showing anything.
            return default(T);
        }

        return result as T;
    }

    /// <summary>
    /// This value matches EnableWindow's default priority of 128.
    /// </summary>
    public static class WindowLevel { public const int GAME_OF_THE_WEEK = 128; }

    public static T EnableWindow<T>(int priority = 128, bool doQueue = true)
        where T : Component
    {
        if (Monolith.Instance == null)
        {
            Debug.LogError("Monolith is missing");
        }
        if (!(MonoSingleton<ConnectionlessPopupManager>.Instance.FindPrefab<T>()))
        {
            MonoSingleton<ConnectionlessPopupManager>.Instance.LoadPrefab<T>();
        }
        T window = MonoSingleton<ConnectionlessPopupManager>.Instance.DoGetWindow<T>();

        if (null == window)
        {
            return default(T);
        }
        
        // When queued, OtherWindowsManager decides when to show the window by priority; otherwise
        // the window is activated right away, bypassing the queue.
        if (doQueue)
        {
            OtherWindowsManager.Instance.ShowWindow(window.gameObject, priority);
        }
        else
        {
            NGUITools.SetActive(window.gameObject, true);
        }
        
        return window;
    }
}
