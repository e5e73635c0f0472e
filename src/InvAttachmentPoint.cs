using UnityEngine;

/// <summary>
/// Attachment points are transforms that can be animated. Unlike many animation systems, NGUI doesn't
/// use skinned meshes, so something else is needed to help with the equipment item instances replacement.
/// Attachment points can serve as containers that you can parent the weapon, shield, helmet, or any other
/// equipment to. When the attached prefab is changed, the old prefab instance is destroyed. When you're
/// using attachment points, you should almost never parent your items directly. Instead, via Inspector,
/// specify which prefab should be instantiated and parented to this transform. This way, when the prefab
/// changes, the old one gets destroyed and the new one instantiated.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	// Valid only at runtime
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Update the attachment model.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the current prefab again does nothing and returns the existing instance.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Destroy the previous instance
			if (mChild != null) Object.Destroy(mChild);

			// Instantiate the new instance
			if (mPrefab != null)
			{
				Transform t = transform;
				// Passing null only removes the old instance; nothing new is created.
				mChild = Object.Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform c = mChild.transform;
				c.parent = t;
				// Reset to local identity so the item sits exactly on the point at unit scale,
				// whatever the prefab's own transform.
				c.localPosition = Vector3.zero;
				c.localRotation = Quaternion.identity;
				c.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
