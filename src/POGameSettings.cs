/*
 * Typed read-only view of "GameSettings" rows holding coin thresholds, spawn counts, coin chances,
 * round time, a tag and a data version. Array fields arrive from Parse as List<object> and are
 * turned into int or float lists by GenericListConverter on every read. Two static queries fetch
 * either all rows or only those updated at or after a sync time. Neither query sets a result
 * limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Parse;

[ParseClassName("GameSettings")]
public class POGameSettings : ParseObject  {

	public POGameSettings() {
	}

    [ParseFieldName("coinScoreThresholds")]
    public List<int> CoinScoreThresholds
    {
        get
        {
            // Each read builds a fresh typed list from the stored array, so changing the returned
            // list does not change the object.
            List<object> list = GetProperty<List<object>>("CoinScoreThresholds");

            return GenericListConverter<int>(list, typeof(int));             
        }
    }

    [ParseFieldName("coinSpawnCount")]
    public List<int> CoinSpawnCount
    {
        get
        {
            List<object> list = GetProperty<List<object>>("CoinSpawnCount");

            return GenericListConverter<int>(list, typeof(int));
        }
    }
    
    [ParseFieldName("roundTime")]
    public int RoundTime
    {
        get
        {
            return GetProperty<int>("RoundTime");
        }
    }

    [ParseFieldName("coinChances")]
    public List<float> CoinChances
    {
        get
        {
            List<object> list = GetProperty<List<object>>("CoinChances");

            return GenericListConverter<float>(list, typeof(float));
        }
    }

    [ParseFieldName("tag")]
    public string Tag
    {
        get
        {
            return GetProperty<string>("Tag");
        }
    }

    [ParseFieldName("dataVersion")]
    public string DataVersion
    {
        get
        {
            return GetProperty<string>("DataVersion");
        }
    }

    /// <summary>
    /// Converts each element with Convert.ChangeType, which rounds to even for int. For example,
    /// stored values [0.5, 1.5] read as int give [0, 2]. A null list throws at list.Count, and a
    /// non-numeric element throws during conversion.
    /// </summary>
    List<T> GenericListConverter<T>(List<object> list, Type conversionType) 
    {
        List<T> returnList = new List<T>(list.Count);
        foreach (var i in list)
        {
            returnList.Add((T) Convert.ChangeType(i, conversionType));
        }
        return returnList;
    }

    /// <summary>
    /// No Limit call here, unlike the other classes' full fetches.
    /// </summary>
    public static Task<IEnumerable<POGameSettings>> GetGameSettings()
    {
        ParseQuery<POGameSettings> parseQuery = new ParseQuery<POGameSettings>();       

        return parseQuery.FindAsync();
    }

    public static Task<IEnumerable<POGameSettings>> GetGameSettingsSinceLastSync(DateTime syncDate)
    {
        ParseQuery<POGameSettings> parseQuery = new ParseQuery<POGameSettings>();

        Task<IEnumerable<POGameSettings>> gameSettings;

        // Only building and starting the query is inside the try. Errors raised while the task
        // runs surface through the returned task, not this catch.
        try
        {
            gameSettings = parseQuery.WhereGreaterThanOrEqualTo("updatedAt", syncDate).FindAsync();
        }
        catch (Exception e)
        {
            Debug.Log("___________FAILED Game" + e.Message);
            // When the catch runs, the method returns a null task, so callers must check for null
            // before awaiting.
            gameSettings = null;
        }

        return gameSettings;
    }
}
