/*
 * A generic pool that reuses objects grouped by a numeric id, using caller-supplied callbacks to
 * create, destroy, activate and deactivate them. Objects move between an active list and an
 * inactive list: GetObject reuses an inactive object of the requested id before it creates a new
 * one, and DeactivateObject moves an object back. pooledPerObject, indexed by id, counts the
 * active objects for each id so GetObject can cap them at MaxPoolCountPerType, while MaxPoolSize
 * caps the active and inactive objects together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class ObjectPool<T> {

    /// <summary>
    /// Pairs a pooled object with the id it was created for, so that lookups can match on the id.
    /// </summary>
    private struct Object
    {
        public T obj;
        public uint id;

        public Object(T obj, uint id)
        {
            this.obj = obj;
            this.id = id;
        }
    }
    
	public int MaxPoolSize { get; set; }
    public int MaxPoolCountPerType { get; set; }

	/// <summary>
	/// Counts both lists together; this is the total that MaxPoolSize is checked against.
	/// </summary>
	public int NumPooled{ get { return activeObjects.Count + inactiveObjects.Count; } }
	public List<T> ActiveObjects
	{
		// Builds a new list on each read, so changing the returned list does not change the pool.
		get
		{
			List<T> list = new List<T>();
			foreach(Object obj in activeObjects)
			{
				list.Add(obj.obj);
			}
			return list;
		}
	}

	public List<T> InactiveObjects
	{
		get
		{
			List<T> list = new List<T>();
			foreach(Object obj in inactiveObjects)
			{
				list.Add(obj.obj);
			}
			return list;
		}
	}

    private List<Object> activeObjects;
    private List<Object> inactiveObjects;
    private Func<uint, T> objectCreator;
    private Action<T> objectDestroyer;
    private Action<T> objectDeactivator;
    private Action<T> objectActivator;
    private Func<uint, bool> idChecker;

    /// <summary>
    /// Holds the active count for each id, indexed by id and grown on demand by GetObject.
    /// </summary>
    private List<int> pooledPerObject;

    /// <summary>
    /// Stays false during preloading, which stops GetObject from logging a warning for every object
    /// it creates then.
    /// </summary>
    private bool initialised = false;

    public ObjectPool(Func<uint, T> creationFunc, Action<T> destructionFunc, Action<T> objectDeactivator, Action<T> objectActivator, Func<uint, bool> idChecker, int maxPoolSize, int maxPoolCountPerType, bool preload = false, uint[] ids = null)
    {
        this.objectCreator = creationFunc;
        this.objectDestroyer = destructionFunc;
        this.objectDeactivator = objectDeactivator;
        this.objectActivator = objectActivator;
        this.idChecker = idChecker;
        this.MaxPoolCountPerType = maxPoolCountPerType;
        this.MaxPoolSize = maxPoolSize;

        inactiveObjects = new List<Object>();
        activeObjects = new List<Object>();

        pooledPerObject = new List<int>();

        if (preload)
        {
            if (ids == null)
            {
                // With no id list, preloads ids 0, 1, 2 and so on, stopping at the first id for
                // which idChecker returns false.
                for (uint id = 0; idChecker.Invoke(id); id++) 
                {
                    for(int i = 0; i < MaxPoolCountPerType; i++)
                    {
                        GetObject(id);
                    }
                }
            }
            else
            {
                if (MaxPoolSize < (MaxPoolCountPerType * ids.Length))
                {
                    Debug.LogWarning("Max pool size not big enough to fill every requested id. Pool will not load all items.");
                }
                if (MaxPoolCountPerType <= 0)
                {
                    Debug.LogWarning("Maximum instances per object is 0. No objects will be preloaded.");
                }
                foreach (uint id in ids)
                {
                    for (int i = 0; i < MaxPoolCountPerType; i++)
                    {
                        GetObject(id);
                    }
                }
            }

            // Preloading goes through GetObject, which activates each object, so everything is
            // deactivated afterwards to leave the pool idle.
            DeactiveAll();
        }

        initialised = true;
    }

	/// <summary>
	/// Adds an outside object straight to the inactive list after deactivating it; it is not
	/// checked against either limit and does not change the per-id counts.
	/// </summary>
	public void AddObjectToPool(T obj, uint id)
	{
        Object objClass = new Object(obj, id);

		objectDeactivator(obj);

        inactiveObjects.Add(objClass);
	}

	public void RemoveObjectFromPool(T obj)
	{
		// Removes every entry equal to obj from the active list, or from the inactive list if none
		// was active; the destroyer is not called and the per-id counts are not adjusted.
		if(activeObjects.Exists(o => { return o.obj.Equals(obj); }))
		{
			activeObjects.RemoveAll(o => o.obj.Equals(obj));
		}
		else if(inactiveObjects.Exists(o => { return o.obj.Equals(obj); }))
		{
			inactiveObjects.RemoveAll(o => o.obj.Equals(obj));
		}
	}

    public void DeactivateObject(T obj)
    {
        // First throws if obj is not in the active list.
        Object objClass = activeObjects.First(o => o.obj.Equals(obj));

        DeactivateObject(objClass);
    }
    
    private void DeactivateObject(Object obj)
    {
        objectDeactivator(obj.obj);

        activeObjects.Remove(obj);
        inactiveObjects.Add(obj);

        // Frees one slot for this id under MaxPoolCountPerType.
        pooledPerObject[(int)obj.id]--;
    }

	public void DeactiveAll()
	{
		// Always takes the head of the list, because each DeactivateObject call removes that
		// entry.
		while(activeObjects.Count > 0)
		{
			DeactivateObject(activeObjects[0]);
		}
	}
    
    /// <summary>
    /// Destroys every object in both lists and sets each per-id count to zero, keeping the length
    /// of the count list.
    /// </summary>
    public void ClearPool()
    {
        foreach(Object obj in activeObjects)
        {
            objectDestroyer(obj.obj);
        }
        activeObjects.Clear();

        foreach(Object obj in inactiveObjects)
        {
            objectDestroyer(obj.obj);
        }
        inactiveObjects.Clear();

        for(int i = 0; i < pooledPerObject.Count; i++)
        {
            pooledPerObject[i] = 0;
        }
    }

	public T GetObject(uint object_id)
	{
        if(pooledPerObject.Count > object_id)
        {
            // Returns default(T) once this id already has MaxPoolCountPerType active objects; for
            // example, with a cap of 2 and two objects active, a third call returns default.
            if(pooledPerObject[(int)object_id] + 1 > MaxPoolCountPerType)
            {
                return default(T);
            }
        }
        else
        {
            // Grows the count list so that object_id becomes a valid index; with a Count of 2 and
            // an id of 4, missing is 2 and three zeros are added, giving indexes 0 to 4.
            int missing = (int)object_id - pooledPerObject.Count;
            for(int i = 0; i <= missing; i++)
            {
                pooledPerObject.Add(0);
            }
        }

		// The method returns inside the loop right after removing the entry, so the list is not
		// iterated again after it changes.
		foreach (Object obj in inactiveObjects)
		{
			if (object_id == obj.id)
			{
				activeObjects.Add(obj);
				inactiveObjects.Remove (obj);
				objectActivator (obj.obj);
                pooledPerObject[(int)object_id]++;
				return obj.obj;
			}
        }

		// Creation is refused once active and inactive objects together reach MaxPoolSize, even if
		// the per-id cap still has room.
		if (NumPooled >= MaxPoolSize)
		{
			return default(T);
        }
        else
        {
            T newObject = objectCreator(object_id);
            pooledPerObject[(int)object_id]++;

            Object objClass = new Object(newObject, object_id);
            activeObjects.Add(objClass);
            objectActivator(objClass.obj);

            if (initialised)
            {
                Debug.LogWarning("Creating new object in pool. Total: " + NumPooled);
            }
            return objClass.obj;
        }
    }
}
