/*
 * Component with no members; it adds no behaviour to its GameObject.
 */
using UnityEngine;

namespace Callarix.ComicCreator
{
	public class CallaRixtickerTeam : MonoBehaviour
	{
	}
}
