/*
 * Persists objects as LitJson strings under PlayerPrefs keys, reads them back into a requested
 * type, and deletes a key through Remove.
 */
using UnityEngine;
using System.Text;
using LitJson;
 
public class GameData : MonoBehaviour {

 
    void Start ()
    {
       
    }

    void Update ()
    {
    }

    //JSON格式存储到本地

    public static void Save<T>(string key, T obj)
    {
        string json = JsonMapper.ToJson(obj);
        PlayerPrefs.SetString (key, json);
    }

    /// <summary>
    /// 读取保存的数据为指定类型
    /// </summary>
    public static T GetObj<T>(string key)
    {
        // A missing key gives default(T), which is null for reference types and zero for numbers.
        if (PlayerPrefs.HasKey(key)) {
            T res = JsonMapper.ToObject<T>(PlayerPrefs.GetString(key));
            return res;
        }
        else
            return default (T);
    }

    /// <summary>
    /// 读取保存的数据为指定类型,同时设置默认值
    /// </summary>
    public static T GetObj<T>(string key, T def)  {
        // Same lookup, but the caller's def is returned when the key has never been saved or has
        // been removed.
        if (PlayerPrefs.HasKey(key)) {
            T res = JsonMapper.ToObject<T>(PlayerPrefs.GetString(key));
            return res;
        }
        else
            return def;
    }

    //删除一个Key
    public static void Remove(string key)  {
        PlayerPrefs.DeleteKey(key);
    }

}
