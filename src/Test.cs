/*
 * Fills the loop scroll view with 100 items and logs each clicked item's name and index.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	LoopScrollView_ZX m_scrollView;

	void Start () {
		m_scrollView = GetComponent<LoopScrollView_ZX>();
		m_scrollView.Init(true);
		m_scrollView.UpdateListItem(100);
		m_scrollView.SetDelegate(null, OnClickTest);
	}
	
	private void OnClickTest(GameObject go, int i)
	{
		Debug.Log(go.name + "," + i);
	}
}
