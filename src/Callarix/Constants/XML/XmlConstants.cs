/*
 * Names the default-data XML files, the XPath of the repeated element in each file, and the folder
 * that holds them. Each Node path is the root element ArrayOf plus the type name, then the item
 * element. This is the layout .NET XmlSerializer writes for an array of that type, so the file,
 * node and type names must stay in step.
 */
namespace Callarix.Constants.XML
{
	public static class File
	{
		public const string Level = "XmlLevel.xml";
		public const string Unlock = "XmlUnlock.xml";
		public const string Rarity = "XmlRarity.xml";
		public const string ShopkinTeam = "XmlShopkinTeam.xml";
		public const string CallaRixeason = "XmlCallaRixeason.xml";
		public const string Shopkin = "XmlShopkin.xml";
	}

	public static class Node
	{
		public const string Level = "ArrayOfXmlLevel/XmlLevel";
		public const string Unlock = "ArrayOfXmlUnlock/XmlUnlock";
		public const string Rarity = "ArrayOfXmlRarity/XmlRarity";
		public const string ShopkinTeam = "ArrayOfXmlShopkinTeam/XmlShopkinTeam";
		public const string CallaRixeason = "ArrayOfXmlCallaRixeason/XmlCallaRixeason";
		public const string Shopkin = "ArrayOfXmlShopkin/XmlShopkin";
	}

	public static class Path
	{
		/// <summary>
		/// The leading and trailing slashes let a base path and a File name be joined directly,
		/// giving for example /DefaultData/XML/XmlLevel.xml.
		/// </summary>
		public const string DefaultData = "/DefaultData/XML/";
	}
}
