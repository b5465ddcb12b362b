/*
 * Holds one collectible's catalogue data alongside player-state flags. Server image paths are
 * built by appending the id to a base path from Paths, and the rarity string is mapped to a tint
 * colour. When the language is Chinese and the season is above 3, the name falls back to the id.
 */
#region using
using I2.Loc;
using Newtonsoft.Json;
using Callarix.Constants.IO;
using UnityEngine;
#endregion

public class Shopkin
{
	#region member variables
	public enum ImageSize
	{
		Large = 0,
		Small = 1
	}

	public string Name;
	public string ShopkinId;
	public string Team;
	public string Rarity;
	public int Season;
	public string Brireza = string.Empty;
	public bool IsUnlocked;
	public int UnlockCount;
	public bool IsVisible;
	public bool IsFavourite;

	public const string RARITY_COMMON = "Common";
	public const string RARITY_RARE = "Rare";
	public const string RARITY_ULTRA_RARE = "Ultra Rare";
	public const string RARITY_LIMITED_EDITION = "Limited Edition";
	public const string RARITY_SPECIAL_EDITION = "Special Edition";
	public const string RARITY_BRIREZA_EXCLUSIVE = "Brireza Exclusive";
	#endregion

	#region c'tor
	public Shopkin(string name, string id, string team, string rarity, int season, string brireza = "")
	{
		// For example, season 4 in Chinese sets Name to the id, while season 3 or lower keeps the
		// given name. Apart from Name, both branches assign the same fields.
		if (LocalizationManager.CurrentLanguage == "Chinese" && season > 3) // for CN version, revert to shopkin IDs for names if they're not in the locale fike
		{						
			Name = id;
			ShopkinId = id;
			Team = team;
			Rarity = rarity;
			Season = season;
			// Both arms of the ternary yield brireza, so a null argument stays null rather than
			// becoming empty.
			Brireza = brireza == string.Empty ? string.Empty : brireza;
		}
		else
		{			
			Name = name;
			ShopkinId = id;
			Team = team;
			Rarity = rarity;
			Season = season;
			Brireza = brireza == string.Empty ? string.Empty : brireza;
		}		
	}
	#endregion

	#region public methods

	public override string ToString()
	{
		return "SHOPKIN: Name = " + Name + ", ShopkinId = " + ShopkinId + ", Team " + Team;
	}

	/// <summary>
	/// Gets the sprite path on the server for this Shopkin
	/// </summary>
	/// <returns>path to the undiscovered Shopkin image</returns>
	public string UndiscoveredImagePath()
	{
		// The id is appended directly to the base path, with no separator added here.
		return Paths.UndiscoveredImage() + ShopkinId;
	}

	/// <summary>
	/// Gets the sprite path on the server for this Shopkin
	/// </summary>
	/// <param name="imageSize">Small = 128px, Large = 256px</param>
	/// <returns>path to the discovered Shopkin image</returns>
	public string DiscoveredImagePath(ImageSize imageSize = ImageSize.Large)
	{
		// Any value other than Large takes the 128px path, including Small or a cast out-of-range
		// value.
		if (imageSize == ImageSize.Large)
			return Paths.DiscoveredImage256() + ShopkinId;
		return Paths.DiscoveredImage128() + ShopkinId;
	}

	/// <summary>
	/// Get the rarity color for sprite tinting, etc
	/// </summary>
	public Color GetRarityColor()
	{
		// Matching is exact and case-sensitive against the constant strings. Common, null and any
		// unrecognised rarity all fall through to the default colour.
		switch (Rarity)
		{
			case RARITY_RARE:
				// Components are in the 0–1 range, and the three-argument constructor leaves alpha
				// at 1.
				return new Color(0.37f, 0.8f, 0.16f); // MAGIC NUMBERSTM
			case RARITY_ULTRA_RARE:
				return new Color(0.91f, 0.09f, 0.4f); // MAGIC NUMBERSTM
			case RARITY_LIMITED_EDITION:
				return new Color(0.91f, 0.69f, 0.23f); // MAGIC NUMBERSTM
			case RARITY_SPECIAL_EDITION:
				return new Color(0.12f, 0.65f, 0.9f); // MAGIC NUMBERSTM
			case RARITY_BRIREZA_EXCLUSIVE:
				return new Color(0f, 0.71f, 0.67f); // MAGIC NUMBERSTM
			default:
				return new Color(0.3f, 0.14f, 0.42f); // MAGIC NUMBERSTM
		}
	}



	#endregion
}
