/*
 * Fills NGUI grids with list items page by page. Each grid keeps a start index and an end bound
 * that grows by PreInitCount. Items are created through onInitDelegate when a drag ends at the
 * list's edge. onStopDelegate signals when the data runs out, which marks the grid exhausted so
 * later requests show a tip instead. All state is per grid, chosen with setGridIndex, and it is
 * rebuilt on every enable.
 */
using UnityEngine;

public class ScrollViewControl : MonoBehaviour
{

	public Transform[] Grids;
	public int PreInitCount;
	public OnInitDelegate onInitDelegate;
	public OnStopDelegate onStopDelegate;

	private UIScrollView scrollView;
	private int[] recodeIndex;
	private int[] loopLen;
	private bool[] resetItemPosition;
	private string notDataLoadingTip;
	private int gridIndex = 0;
	private bool[] isHasMoreData;

	/// <summary>
	/// Runs on every enable, so re-enabling resets all paging state. Grids and PreInitCount must be
	/// set first.
	/// </summary>
	void initControl ()
	{
		scrollView = GetComponent<UIScrollView> ();
		loopLen = new int[Grids.Length];
		resetItemPosition = new bool[Grids.Length];
		isHasMoreData = new bool[Grids.Length];

		for (int i = 0; i < Grids.Length; i ++) {
			loopLen [i] = PreInitCount;
			resetItemPosition [i] = true;
			isHasMoreData [i] = true;
		}
		notDataLoadingTip = SceneConfig.instance()._root.getLanguageByCode (11115);
		recodeIndex = new int[Grids.Length];
	}

	void OnEnable ()
	{
		initControl ();
		scrollView.onDragFinished += OnDragFinished;
	}

	void OnDisable ()
	{
		scrollView.onDragFinished -= OnDragFinished;
	}

	void OnDragFinished ()
	{
		scrollView.UpdateScrollbars (true);
        Vector3 constraint = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.min);
        // A vertical constrain offset of at most 1 counts as reaching the end, which loads the
        // next page.
        if (constraint.y <= 1) {
	        InitItem ();
		}
	}

	public void InitItem ()
	{
		if (isHasMoreData [gridIndex] == false) {
			SceneConfig.instance ().show_systemTips (notDataLoadingTip);
			return;
		}

		// With PreInitCount 10, the first call creates items 0 to 9, then sets the start to 10 and
		// the bound to 20. If onStopDelegate returns true at 13, the start stays 13, the grid is
		// marked exhausted and the bound is left unchanged.
		for (int index = recodeIndex[gridIndex]; index < loopLen[gridIndex]; index ++) {
			if (onStopDelegate != null) {
				if (onStopDelegate (index)) {
					recodeIndex [gridIndex] = index;
					if (resetItemPosition [gridIndex]) {
						flushRank ();
					}
					isHasMoreData [gridIndex] = false;
					return;
				}
			}

			if (onInitDelegate != null) {
				onInitDelegate (Grids[gridIndex], index);
				isHasMoreData [gridIndex] = true;
			}
		}

		recodeIndex [gridIndex] = loopLen [gridIndex];
		loopLen [gridIndex] = loopLen [gridIndex] + PreInitCount;
		if (resetItemPosition [gridIndex]) {
			flushRank ();
		}
	}

	void flushRank(){
		Grids[gridIndex].GetComponent<UIGrid> ().Reposition ();
		Grids[gridIndex].GetComponent<UIGrid> ().repositionNow = true;
		NGUITools.SetDirty (Grids[gridIndex]);
	}

	/// <summary>
	/// Rewinds only the current grid and leaves its exhausted flag as it is; resetHasMoreData
	/// reopens every grid.
	/// </summary>
	public void resetIndexStatus ()
	{		
		recodeIndex [gridIndex] = 0;
		loopLen [gridIndex] = PreInitCount;
	}

	public void isResetItemPosition (bool need)
	{
		resetItemPosition [gridIndex] = need;
	}

	public void setGridIndex (int index)
	{
		gridIndex = index;
	}

	public void resetRecodeIndex ()
	{
		recodeIndex [gridIndex] = 0;
	}

	public void resetHasMoreData ()
	{
		for (int i = 0; i < isHasMoreData.Length; i ++) {
			isHasMoreData [i] = true;
		}
	}

	public delegate void OnInitDelegate (Transform parent, int index);

	public delegate bool OnStopDelegate (int length);
}
