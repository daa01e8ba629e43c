/*
 * Keeps one shared component that hands out SQLiteAsync objects by name, creating each on first
 * request and reusing it afterwards. Instance finds or creates a GameObject called
 * "SQLiteManager", then finds or adds this component on it, and Start keeps that object alive
 * across scene loads so the cached objects persist.
 */
using UnityEngine;
using System.Collections.Generic;

public class SQLiteManager : MonoBehaviour
{
    private static SQLiteManager instance = null;

    private Dictionary<string, SQLiteAsync> dbs =
        new Dictionary<string, SQLiteAsync>();

    private SQLiteManager() {}

    /// <summary>
    /// 指定した名前のDBを取得する
    /// </summary>
    /// <param name="name">取得するDBの名前</param>
    public SQLiteAsync GetSQLiteAsync(string name)
    {
        // A name not seen before gets a new SQLiteAsync, and later calls with the same name return
        // that same object.
        if(dbs.ContainsKey(name) == false)
        {
            dbs[name] = new SQLiteAsync();
        }

        return dbs[name];
    }

    public static SQLiteManager Instance
    {
        get
        {
            if(instance == null)
            {
                GameObject obj = GameObject.Find("SQLiteManager");
                if(obj == null)
                {
                    obj = new GameObject("SQLiteManager");
                }

                instance = obj.GetComponent<SQLiteManager>();
                if(instance == null)
                {
                    instance = obj.AddComponent("SQLiteManager") as SQLiteManager;
                }
            }

            return instance;
        }
    }

    void Start ()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
