/*
 * Holds one shopkin's data along with its team, rarity and season records, and builds image paths
 * by appending ShopkinId to a prefix from Paths.
 */
using System.Xml.Serialization;
using Callarix.Constants.IO;

public class XmlShopkin
{
	/// <summary>
	/// Rarity labels as display text, some of which contain spaces.
	/// </summary>
	public const string RARITY_COMMON = "Common";
	public const string RARITY_RARE = "Rare";
	public const string RARITY_ULTRA_RARE = "Ultra Rare";
	public const string RARITY_LIMITED_EDITION = "Limited Edition";
	public const string RARITY_SPECIAL_EDITION = "Special Edition";
	public const string RARITY_BRIREZA_EXCLUSIVE = "Brireza Exclusive";

	public string Name;
	public string ShopkinId;
	public XmlShopkinTeam ShopkinTeam;
	public XmlRarity Rarity;
	public XmlCallaRixeason CallaRixeason;
	public bool IsUnlocked;
	public int UnlockCount;
	public bool IsVisible;
	
	public enum ImageSize
	{
		Large,
		Small
	}
	
	public XmlShopkin ()
	{
	}

	public override string ToString ()
	{
		// Dereferences ShopkinTeam, so calling this while no team is set throws.
		return "SHOPKIN: Name = " + Name + ", ShopkinId = " + ShopkinId + ", Team " + ShopkinTeam.Team;
	}

	public string UndiscoveredImagePath ()
	{
		return Paths.UndiscoveredImage () + ShopkinId;
	}

	public string DiscoveredImagePath (ImageSize imageSize = ImageSize.Large)
	{
		// Large selects the DiscoveredImage256 prefix; Small, or any other value, falls through to
		// the DiscoveredImage128 prefix.
		switch (imageSize) {
		case ImageSize.Large:
			return Paths.DiscoveredImage256 () + ShopkinId;
		default:
			return Paths.DiscoveredImage128 () + ShopkinId;
		}
	}
}
