/*
 * Overwrites one PlayerPrefs key with a float, int, bool or string value and saves at once. Any
 * existing key is deleted first, so a key stored under a different type is replaced too. A bool is
 * stored as int 1 for true and 0 for false.
 */
using UnityEngine;

public static class _setDataToDefault
{
    //floatSetter
    public static void SetDefaultFloatData(string _key, float _value)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.DeleteKey(_key);
        }
        PlayerPrefs.SetFloat(_key,_value);
        PlayerPrefs.Save();
    }

    //int setter
    public static void SetDefaultIntData(string _key, int _value)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.DeleteKey(_key);
        }
        
        PlayerPrefs.SetInt(_key,_value);
        PlayerPrefs.Save();
    }

    //bool setter
    public static void SetDefaultBoolData(string _key, bool _value)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.DeleteKey(_key);
        }
        if (_value)
        {
            PlayerPrefs.SetInt(_key,1);
        }
        else
        {
            PlayerPrefs.SetInt(_key,0);
        }
        PlayerPrefs.Save();
    }

    //string setter
    public static void SetDefaultStringData(string _key, string _value)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            PlayerPrefs.DeleteKey(_key);
        }
        
        PlayerPrefs.SetString(_key,_value);
        PlayerPrefs.Save();
    }

}
