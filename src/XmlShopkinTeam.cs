/*
 * Holds one team name and formats it as a readable TEAM label.
 */
using System.Xml.Serialization;

public class XmlShopkinTeam
{
	public string Team;

	public XmlShopkinTeam ()
	{
	}

	public override string ToString ()
	{
		return "TEAM: " + Team;
	}
}
