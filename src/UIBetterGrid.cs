/*
 * Lays out the children of a scroll view's content in a single row or column, itemSize apart, and
 * deactivates those outside the panel's clip area. CacheScrollView must succeed first: it finds
 * the parent panel and its scroll view and picks the axis. Start sorts and places the children and
 * culls them once. It then hooks the panel's onClipMove so culling runs again whenever the clip
 * area moves.
 */
using UnityEngine;

/// <summary>
/// 按照滚动方向排列子物体，并隐藏可视范围外的元素
/// </summary>

[AddComponentMenu("NGUI/Interaction/Better Grid")]
public class UIBetterGrid : UIWrapContent
{
	public int itemSize = 100;
	
	public bool cullContent = true;
	
	private Transform mTrans;
	
	private UIPanel mPanel;
	
	private UIScrollView mScroll;
	
	private bool mHorizontal = false;
	
	private BetterList<Transform> mChildren = new BetterList<Transform>();

	/// <summary>
	/// Start the rebuild process.
	/// </summary>

	protected virtual void Start ()
	{
		SortBasedOnScrollMovement(); 
		WrapContent();
		
		if(mScroll!=null){
			// 确保元素在检测范围内
			mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
			mScroll.restrictWithinPanel = true;// Now constrain items within the draggable area
		}
	}
	
	protected virtual void OnMove(UIPanel panel)
	{
		WrapContent();
	}
	
	/// <summary>
	/// 按照滚动方向排序子物体
	/// </summary>

	[ContextMenu("Sort Based on Scroll Movement")]
	public void SortBasedOnScrollMovement ()
	{
		if (!CacheScrollView()) return;
		// Cache all children and place them in order
		mChildren.Clear();
		// mChildren holds the order used for both placement and culling; children added later are
		// not in it until a sort runs again.
		for (int i = 0; i < mTrans.childCount; ++i) mChildren.Add(mTrans.GetChild(i));
		if (mHorizontal)
		{
			mChildren.Sort(UIGrid.SortHorizontal);
		}
		else
		{
			mChildren.Sort(UIGrid.SortVertical);
		}
		ResetChildPositions();
	}

	/// <summary>
	/// 按字母顺序排序
	/// </summary>

	[ContextMenu("Sort Alphabetically")]
	public void SortAlphabetically ()
	{
		if (!CacheScrollView()) return;
		// Cache all children and place them in order
		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; ++i) mChildren.Add(mTrans.GetChild(i));
		mChildren.Sort(UIGrid.SortByName);
		ResetChildPositions();
	}
	
	/// <summary>
	/// Find the scroll view.
	/// </summary>

	protected bool CacheScrollView ()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel.GetComponent<UIScrollView>();
		// Returns false when there is no scroll view or the movement is neither horizontal nor
		// vertical; the sort methods then do nothing.
		if (mScroll == null) return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal)
		{
			mHorizontal = true;
		}
		else if (mScroll.movement == UIScrollView.Movement.Vertical)
		{
			mHorizontal = false;
		}
		else return false;
		return true;
	}
	
	/// <summary>
	/// Immediately reposition all children.
	/// </summary>

	void ResetChildPositions ()
	{
		for (int i = 0, imax = mChildren.size; i < imax; ++i)
		{
			Transform t = mChildren[i];
			// With the default itemSize of 100, the child at index 3 goes to x 300 in a row or y
			// -300 in a column.
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
		}
	}

	/// <summary>
	/// 根据可视范围显示或隐藏子物体
	/// </summary>

	public void WrapContent ()
	{
		float extents = itemSize * mChildren.size * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		for (int i = 0; i < 4; ++i)
		{
			Vector3 v = corners[i];
			// Puts the panel's corners into the grid's local space so they can be compared with
			// child positions.
			v = mTrans.InverseTransformPoint(v);
			corners[i] = v;
		}
		
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		if (mHorizontal)
		{
			// A margin of one itemSize on each side keeps items just beyond the edge active.
			float min = corners[0].x - itemSize;
			float max = corners[2].x + itemSize;
			
			for (int i = 0, imax = mChildren.size; i < imax; ++i)
			{
				Transform t = mChildren[i];
				float distance = t.localPosition.x - center.x;

				if (cullContent)
				{
					distance += mPanel.clipOffset.x - mTrans.localPosition.x;
					// A child that is being pressed keeps its state, so a touch on it is not lost
					// mid-drag.
					if (!UICamera.IsPressed(t.gameObject))
						NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
				}
			}
		}
		else
		{
			float min = corners[0].y - itemSize;
			float max = corners[2].y + itemSize;
			
			for (int i = 0, imax = mChildren.size; i < imax; ++i)
			{
				Transform t = mChildren[i];
				float distance = t.localPosition.y - center.y;
				if (cullContent)
				{
					distance += mPanel.clipOffset.y - mTrans.localPosition.y;
					if (!UICamera.IsPressed(t.gameObject))
						NGUITools.SetActive(t.gameObject, (distance > min && distance < max), false);
				}
			}
		}
	}

	/// <summary>
	/// 可供子类设计
	/// </summary>
	protected virtual void UpdateItem (Transform item, int index) { }
}
