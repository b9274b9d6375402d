/*
 * Hides its GameObject from the Hierarchy and Inspector and makes it non-editable. The flags are
 * set again on every enable, in edit mode as well as play mode.
 */
using UnityEngine;

namespace Brarilia
{
	[ExecuteInEditMode]
	public class HideGameObject : MonoBehaviour
	{
		private void Awake()
		{
			this.gameObject.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector | HideFlags.NotEditable;
		}

		private void OnEnable()
		{
			this.gameObject.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector | HideFlags.NotEditable;
		}
	}
}
