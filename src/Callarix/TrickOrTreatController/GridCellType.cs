/*
 * Grid cell kinds None, Good and Bad, with None as the default 0.
 */
namespace Callarix.TrickOrTreatController
{
	public enum GridCellType
	{
		None,
		Good,
		Bad
	}
}
