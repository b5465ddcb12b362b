/*
 * Builds XML text by hand for lists of levels, rarities, shopkins, seasons, teams and unlocks,
 * with one static method per list type. Each method writes the shared HEADER, opens an ArrayOf
 * root element that carries the SCHEMA namespace declarations, appends one indented element per
 * item with a child per field, and closes the root. The root names and namespace declarations
 * follow the layout XmlSerializer writes for a List of such types. Shopkin and team text fields
 * pass through ReplacePredefinedEntities before they are inserted. No state is shared, so the
 * methods can be called in any order.
 */
using UnityEngine;
using System.Collections.Generic;

public class XMLExporter : MonoBehaviour
{
	/// <summary>
	/// Every document starts with this declaration, and each method follows it with
	/// System.Environment.NewLine, so line endings match the running platform.
	/// </summary>
	private const string HEADER = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
	private const string SCHEMA = "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"";
	
	/// <summary>
	/// Used for XmlUnlock.UpdatedAt: a literal T between the date and the time, millisecond
	/// precision, and no time zone offset.
	/// </summary>
	public const string timeStyle = "yyyy-MM-ddTHH:mm:ss.fff";
    
    public static string GetXMLForLevels(List<XmlLevel> levels)
    {
        // A null list throws at the foreach. An empty list yields the header plus an opening and a
        // closing ArrayOfXmlLevel tag with nothing between them.
        string xml = HEADER + System.Environment.NewLine;
        
        xml += "<ArrayOfXmlLevel " + SCHEMA + ">" + System.Environment.NewLine;
        
        foreach(XmlLevel level in levels)
        {
			xml += "    <XmlLevel>" + System.Environment.NewLine;
            xml += "        <ObjectId>" + level.ObjectId + "</ObjectId>" + System.Environment.NewLine;
            // UpdatedAtString is inserted as it stands, unlike GetXMLForUnlock, which formats its
            // date value with timeStyle.
            xml += "        <UpdatedAt>" + level.UpdatedAtString + "</UpdatedAt>" + System.Environment.NewLine;
            xml += "        <LevelID>" + level.LevelID + "</LevelID>" + System.Environment.NewLine;
            xml += "        <TotalCoins>" + level.TotalCoins + "</TotalCoins>" + System.Environment.NewLine;
            xml += "        <CulmulativeCoins>" + level.CulmulativeCoins + "</CulmulativeCoins>" + System.Environment.NewLine;
            xml += "    </XmlLevel>" + System.Environment.NewLine;
        }
        
        xml += "</ArrayOfXmlLevel>";
        
        return xml;
    }

	public static string GetXMLForRarities(List<XmlRarity> rarities)
	{
		string xml = HEADER + System.Environment.NewLine;
		
		xml += "<ArrayOfXmlRarity " + SCHEMA + ">" + System.Environment.NewLine;
		
		foreach(XmlRarity rarity in rarities)
		{
			xml += "    <XmlRarity>" + System.Environment.NewLine;
			xml += "        <Rarity>" + rarity.Rarity + "</Rarity>" + System.Environment.NewLine;
			xml += "        <Colour>" + rarity.Colour + "</Colour>" + System.Environment.NewLine;
			xml += "    </XmlRarity>" + System.Environment.NewLine;
		}
		
		xml += "</ArrayOfXmlRarity>";
		return xml;
	}

    public static string GetXMLForCallarix(List<XmlShopkin> callarix)
    {
        string xml = HEADER + System.Environment.NewLine;
        xml += "<ArrayOfXmlShopkin " + SCHEMA + ">" + System.Environment.NewLine;
        
        foreach (XmlShopkin shopkin in callarix)
        {
            // Null entries are logged and skipped, so the output can hold fewer XmlShopkin
            // elements than the list has items. The nested ShopkinTeam, Rarity and CallaRixeason
            // references below are dereferenced with no check, so each must be non-null.
            if (shopkin == null)
            {
                Debug.Log("GetXMLForShopkin - null shopkin");
                continue;
            }

            xml += "    <XmlShopkin>" + System.Environment.NewLine;
            // Name, ShopkinId and team text go through ReplacePredefinedEntities, which also turns
            // a null value into an empty element.
            xml += "        <Name>" + ReplacePredefinedEntities(shopkin.Name) + "</Name>" + System.Environment.NewLine;
			xml += "        <ShopkinId>" + ReplacePredefinedEntities(shopkin.ShopkinId) + "</ShopkinId>" + System.Environment.NewLine;
            xml += "        <ShopkinTeam>" + System.Environment.NewLine;
			xml += "            <Team>" + ReplacePredefinedEntities(shopkin.ShopkinTeam.Team) + "</Team>" + System.Environment.NewLine;
            xml += "        </ShopkinTeam>" + System.Environment.NewLine;
			xml += "        <Rarity>" + System.Environment.NewLine;
			// This nested Rarity element holds the same two children that GetXMLForRarities writes
			// for each item.
			xml += "            <Rarity>" + shopkin.Rarity.Rarity + "</Rarity>" + System.Environment.NewLine;
			xml += "            <Colour>" + shopkin.Rarity.Colour + "</Colour>" + System.Environment.NewLine;
			xml += "        </Rarity>" + System.Environment.NewLine;
			xml += "        <CallaRixeason>" + System.Environment.NewLine;
			xml += "            <Season>" + shopkin.CallaRixeason.Season + "</Season>" + System.Environment.NewLine;
            xml += "        </CallaRixeason>" + System.Environment.NewLine;
			xml += "        <IsUnlocked>" + shopkin.IsUnlocked.ToString() + "</IsUnlocked>" + System.Environment.NewLine;
			xml += "        <UnlockCount>" + shopkin.UnlockCount.ToString() + "</UnlockCount>" + System.Environment.NewLine;
            xml += "    </XmlShopkin>" + System.Environment.NewLine;
        }
        
        xml += "</ArrayOfXmlShopkin>";
        
        return xml;
    }

	public static string GetXMLForCallaRixeasons(List<XmlCallaRixeason> seasons)
	{
		string xml = HEADER + System.Environment.NewLine;
		xml += "<ArrayOfXmlCallaRixeason " + SCHEMA + ">" + System.Environment.NewLine;
		
		foreach (XmlCallaRixeason season in seasons)
		{
			xml += "    <XmlCallaRixeason>" + System.Environment.NewLine;
			xml += "        <Season>" + season.Season + "</Season>" + System.Environment.NewLine;
			xml += "    </XmlCallaRixeason>" + System.Environment.NewLine;
		}
		
		xml += "</ArrayOfXmlCallaRixeason>";
		
		return xml;
	}

	public static string GetXMLForShopkinTeams(List<XmlShopkinTeam> teams)
	{
		string xml = HEADER + System.Environment.NewLine;
		xml += "<ArrayOfXmlShopkinTeam " + SCHEMA + ">" + System.Environment.NewLine;
		
		foreach (XmlShopkinTeam team in teams)
		{
			xml += "    <XmlShopkinTeam>" + System.Environment.NewLine;
			// Team text is escaped the same way as the team element inside each shopkin.
			xml += "        <Team>" + ReplacePredefinedEntities(team.Team) + "</Team>" + System.Environment.NewLine;
			xml += "    </XmlShopkinTeam>" + System.Environment.NewLine;
		}
		
		xml += "</ArrayOfXmlShopkinTeam>";
		
		return xml;
	}
    
    public static string GetXMLForUnlock(List<XmlUnlock> unlocks)
    {
        string xml = HEADER + System.Environment.NewLine;
        
        xml += "<ArrayOfXmlUnlock " + SCHEMA + ">" + System.Environment.NewLine;
        
        foreach(XmlUnlock unlock in unlocks)
        {
			xml += "    <XmlUnlock>" + System.Environment.NewLine;
            xml += "        <ObjectId>" + unlock.ObjectId + "</ObjectId>" + System.Environment.NewLine;
            // When UpdatedAt has no value, the null-conditional call leaves the element empty;
            // otherwise the date is written with timeStyle.
            xml += "        <UpdatedAt>" + unlock.UpdatedAt?.ToString(timeStyle) + "</UpdatedAt>" + System.Environment.NewLine;
            xml += "        <LevelID>" + unlock.LevelID + "</LevelID>" + System.Environment.NewLine;
            xml += "        <Common>" + unlock.Common + "</Common>" + System.Environment.NewLine;
            xml += "        <Rare>" + unlock.Rare + "</Rare>" + System.Environment.NewLine;
            xml += "        <UltraRare>" + unlock.UltraRare + "</UltraRare>" + System.Environment.NewLine;
            xml += "        <LimitedEdition>" + unlock.LimitedEdition + "</LimitedEdition>" + System.Environment.NewLine;
            xml += "        <BrirezasExclusive>" + unlock.BrirezasExclusive + "</BrirezasExclusive>" + System.Environment.NewLine;
            xml += "    </XmlUnlock>" + System.Environment.NewLine;
        }
        
        xml += "</ArrayOfXmlUnlock>";
        
        return xml;
    }

	/// <summary>
	/// Escapes the five predefined XML characters. A null input returns an empty string.
	/// </summary>
	private static string ReplacePredefinedEntities (string text)
	{
		if (text == null)
			return "";
		
		// Ampersands must be replaced first, or the & inside &lt; and the other entities would be
		// escaped a second time. For A<B&C, this step gives A<B&amp;C, and the < step then gives
		// A&lt;B&amp;C.
		text = text.Replace ("&", "&amp;");
		text = text.Replace ("\"", "&quot;");
		text = text.Replace ("'", "&apos;");
		text = text.Replace ("<", "&lt;");
		text = text.Replace (">", "&gt;");
		
		return text;
	}
}
