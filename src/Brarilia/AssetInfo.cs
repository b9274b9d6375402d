/*
 * Empty marker component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Brarilia
{
	public class AssetInfo : MonoBehaviour
	{
	}
}
