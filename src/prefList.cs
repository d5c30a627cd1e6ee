/*
 * Serializable pairing of a PlayerPrefs key with a cached integer count. setCount and addCount
 * write through to the key immediately, and asyncCount reloads the cache from it.
 */
using UnityEngine;

[System.Serializable]
public struct prefList {

    [SerializeField]
    public string prefId;
    [SerializeField]
    public int prefCount;

    public int getCount(){
        return this.prefCount;
    }

    public void setCount(int count)
    {
        this.prefCount = count;
        PlayerPrefs.SetInt(this.prefId, this.prefCount);
    }

    public void addCount()
    {
        this.prefCount++;
        PlayerPrefs.SetInt(this.prefId, this.prefCount);
    }

    public string getPref(){
        return this.prefId;
    }

    public void asyncCount()
    {
        // If the key is missing, GetInt returns 0, so the cache resets to 0.
        this.prefCount = PlayerPrefs.GetInt(this.prefId);
    }
}
