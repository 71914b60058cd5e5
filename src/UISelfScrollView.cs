using UnityEngine;
/// <summary>
/// 重写ui的scroll类，否则出现 can be dragged的问题
/// </summary>
public class UISelfScrollView : UIScrollView {
	/// <summary>
	/// 能否移动
	/// </summary>
	public static bool isCanMove = false;
	/// <summary>
	/// Gets a value indicating whether this instance is should move.
	/// </summary>
	/// <value><c>true</c> if this instance is should move; otherwise, <c>false</c>.</value>
	private bool isShouldMove
   {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
				// True only when the content's top lies above the clip region's top edge. For
				// example, a clip at y 0 with height 400 has its top at 200, so max.y 250 is true.
				Vector4 range = mPanel.finalClipRegion;
				Bounds b = bounds;
				// A zero clip size falls back to the full screen size, not half of it.
				float hw = range.z == 0f ? Screen.width : range.z * 0.5f;
				float hh = range.w == 0f ? Screen.height : range.w * 0.5f;
				if(b.max.y > range.y + hh){
					return true;
				}
				return false;
        }
   }
	/// <summary>
	/// Runs every frame. Because isCanMove is static, the last instance to update decides it for
	/// all.
	/// </summary>
	void Update () {
		if(isShouldMove){
			isCanMove = true;
		}else{
			isCanMove = false;
		}
	}
	
    void Start()
    {
    }
	
	/// <summary>
	/// Restrict the scroll view's contents to be in.
	/// </summary>
	/// <returns><c>true</c>, if within bounds was restricted, <c>false</c> otherwise.</returns>
	/// <param name="instant">If set to <c>true</c> the movement the scroll view will be instant.</param>
	public override bool RestrictWithinBounds (bool instant)
	{
		// Both axes are always allowed here.
		return RestrictWithinBounds(instant, true, true);
	}

	/// <summary>
	/// Restrict the scroll view's contents to be in.
	/// </summary>
	/// <returns><c>true</c>, if within bounds was restricted, <c>false</c> otherwise.</returns>
	/// <param name="instant">If set to <c>true</c> the movement the scroll view will be instant.</param>
	public override bool RestrictWithinBounds (bool instant, bool horizontal, bool vertical)
	{	
		Bounds b = bounds;
		Vector3 constraint = mPanel.SelfCalculateConstrainOffset(b.min, b.max);

		if(!horizontal) constraint.x = 0;
		if(!vertical) constraint.y = 0;
		
		// Offsets of one unit or less are ignored, and the call returns false.
		if (constraint.sqrMagnitude > 1f)
		{
			// Without instant mode and with MomentumAndSpring, the content springs to a position
			// rounded to whole units. Otherwise it jumps there and both momentum and scroll are
			// cleared.
			if (!instant && dragEffect == DragEffect.MomentumAndSpring)
			{
				// Spring back into place
				Vector3 pos = mTrans.localPosition + constraint;
				pos.x = Mathf.Round(pos.x);
				pos.y = Mathf.Round(pos.y);
				SpringPanel.Begin(mPanel.gameObject, pos, 13f);
			}
			else
			{
				// Jump back into place
				MoveRelative(constraint);
				mMomentum = Vector3.zero;
				mScroll = 0f;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Call this function when the drag event occurs.
	/// </summary>

	public override void Drag ()
	{
		// Drags are ignored unless the view is enabled, active and mShouldMove is set.
		if (enabled && NGUITools.GetActive(gameObject) && mShouldMove)
		{

			// -10 is treated as "no touch recorded yet", so the first drag event claims the
			// current touch ID.
			if (mDragID == -10) mDragID = UICamera.currentTouchID;
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

			if (smoothDragStart && !mDragStarted)
			{

				mDragStarted = true;
				// The delta accumulated before the drag began is subtracted later, so the content
				// does not jump by that distance.
				mDragStartOffset = UICamera.currentTouch.totalDelta;
			
			}
			
			Ray ray = smoothDragStart ? UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos - mDragStartOffset) :
										UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);

			float dist = 0f;

			if (mPlane.Raycast(ray, out dist))
			{
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 offset = currentPos - mLastPos;
				mLastPos = currentPos;
				
				if (offset.x != 0f || offset.y != 0f)
				{
					// The offset is taken into local space, axes outside the movement mode are
					// zeroed, and it is then turned back into world space.
					offset = mTrans.InverseTransformDirection(offset);

					if (movement == Movement.Horizontal)
					{
						offset.y = 0f;
						offset.z = 0f;
					}
					else if(movement == Movement.Vertical)
					{
						offset.x = 0f;
						offset.z = 0f;
					}
					else if (movement == Movement.Unrestricted)
					{
						offset.z = 0f;
					}
					else
					{
						offset.Scale(customMovement);
					}

					offset = mTrans.TransformDirection(offset);
				}

				// Adjust the momentum
				mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);

				// Move the scroll view
				if (!iOSDragEmulation || dragEffect != DragEffect.MomentumAndSpring)
				{
					MoveAbsolute(offset);
				}
				else
				{
					Vector3 constraint = mPanel.SelfCalculateConstrainOffset(bounds.min, bounds.max);

					// With iOS emulation, while content is more than one unit out of bounds, a
					// drag moves only half as far and momentum is halved.
					if (constraint.magnitude > 1f)
					{
						MoveAbsolute(offset * 0.5f);
						mMomentum *= 0.5f;
					}
					else
					{
						MoveAbsolute(offset);
					}
				}

				// Restrict the contents to be within the scroll view's bounds
				if (restrictWithinPanel && mPanel.clipping != UIPanel.ClippingStyle.None && dragEffect != DragEffect.MomentumAndSpring)
					RestrictWithinBounds(true, canMoveHorizontally, canMoveVertically);
			}
		}
	}
}
