/*
 * Declares an empty ServerComplexManager class with no members.
 */
using UnityEngine;

namespace MIVIZA
{
	public class ServerComplexManager
	{
	}
}
