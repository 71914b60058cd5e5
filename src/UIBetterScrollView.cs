using UnityEngine;

/// <summary>
/// Better scroll view automatically limits movement to be vertical or horizontal (but not both).
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("NGUI/Interaction/Better Scroll View")]
public class UIBetterScrollView : UIScrollView
{
	/// <summary>
	/// Calculate the bounds used by the widgets.
	/// </summary>

	public override Bounds bounds
	{
		get
		{
			// Bounds are computed relative to this transform on first access and cached until
			// mCalculatedBounds is cleared.
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mTrans = transform;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans,mTrans,true);
			}
			return mBounds;
		}
	}
}
