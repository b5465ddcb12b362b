/*
 * Holds one season number and formats it as a readable SEASON label.
 */
using System.Xml.Serialization;

public class XmlCallaRixeason
{
	public int Season;

	public XmlCallaRixeason ()
	{
	}
	
	public override string ToString ()
	{
		return "SEASON: " + Season;
	}
}
