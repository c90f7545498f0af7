/// <summary>
/// Element record with a name, icon location, and links to its advantage and disadvantage elements.
/// </summary>
public class ElementData
{
	public int			id;

	public string		elementName;

	public string		iconAtlas;

	public string		iconSprite;

	public ElementData	elementAdvantage;

	public ElementData	elementDisadvantage;
}
