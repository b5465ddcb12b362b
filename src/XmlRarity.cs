/*
 * Plain data holder for a rarity name and colour string, with a readable ToString.
 */
using UnityEngine;

public class XmlRarity {

    public string Rarity;
    public string Colour;
	
	public XmlRarity() {
	}
    
	public override string ToString ()
	{
		return "RARITY: " + Rarity + ", colour: " + Colour;
	}
}
