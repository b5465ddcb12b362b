/*
 * Base of the small catalogue managers that read one list from an XML file (the server's backup
 * when remote loading is on, else the local copy) into AllItems. A subclass sets the file name and
 * the XPath of the repeated element in its constructor, overrides Load, and calls OnLoadComplete
 * when the list is filled, which tells the owner through the DidLoadComplete callback.
 */
using System.Collections.Generic;

/// <summary>
/// Told when a manager has finished loading; success is false when nothing could be read.
/// </summary>
public delegate void DidLoadComplete(bool success);

public abstract class ParseManager<T>
{
    /// <summary>
    /// File name of the list, for example "XmlShopkinTeam.xml".
    /// </summary>
    protected string path;

    /// <summary>
    /// XPath of the repeated element, for example "ArrayOfXmlShopkinTeam/XmlShopkinTeam".
    /// </summary>
    protected string node;

    private readonly DidLoadComplete loadComplete;
    private List<T> allItems = new List<T>();

    protected ParseManager(DidLoadComplete loadComplete)
    {
        this.loadComplete = loadComplete;
    }

    /// <summary>
    /// Every item read so far. Loading adds to this list.
    /// </summary>
    public List<T> AllItems
    {
        get { return allItems; }
    }

    public bool IsLoaded { get; private set; }

    /// <summary>
    /// Starts loading. A manager that loads over several frames returns null and reports through
    /// the callback.
    /// </summary>
    public abstract List<T> Load();

    protected void OnLoadComplete(List<T> items, bool success)
    {
        if (items != null)
        {
            allItems = items;
        }

        IsLoaded = success;

        if (loadComplete != null)
        {
            loadComplete(success);
        }
    }
}
