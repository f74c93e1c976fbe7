/*
 * Builds the scrolling list of limited-time offers from the global model. LoadItems keeps each
 * unbought offer whose window has not ended, reuses or creates a row named by its list index and
 * passes the row its seconds left. AdaptTable, the scroll toggle and ShowSpecialList all depend on
 * transform.childCount, so every child counts, whether or not it is an offer row. Table
 * repositioning is deferred by two frames.
 */
using UnityEngine;
using System.Collections;
using yX.Cs;
using jalriNor.Excel;
using System.Collections.Generic;

public class SpecialItems : MonoBehaviour
{
    public GameObject specialGo;
    public UITable uiTable;
    public UIPanel container;
    public GameObject specialLine, specialTitle;

    public void UpdateUI()
    {
        LoadItems();
    }

    private void ClearSpecialItems()
    {
        for (int i = 0; i < uiTable.transform.childCount; i++)
        {
            GameObject go = uiTable.transform.GetChild(i).gameObject;
            if (go.name.Contains("shop_group_003"))
            {
                go.transform.parent = null;
                Destroy(go);
            }
        }
    }

    private bool IsItemExist(int index)
    {
        for (int i = 0; i < uiTable.transform.childCount; i++)
        {
            GameObject go = uiTable.transform.GetChild(i).gameObject;
            // Matches the name given at creation, so the index is the offer's position in the
            // GetSpecialItems list.
            if (go.name.Equals("shop_group_003_" + index))
            {
                return true;
            }
        }
        return false;
    }
    private void LoadItems()
    {
        long curTime = WSTimer.CurrentTimeTicks();

        int length = 0;
        List<LtoInfo> items = GameController.GetInstance().GlobalModel.GetSpecialItems();

        for (int i = 0; i < items.Count; i++)
        {
            if (!items[i].is_bought)
            {
                long startTime = WSTimer.GetTimeFromStr(items[i].start_time);
                // Dividing the tick difference by 10,000,000 gives the whole seconds since the
                // offer started.
                long time = (curTime - startTime) / 10000000L;

                // time is in hours. An offer that started 7200 s ago with time 3 is still within
                // its 10800 s window, and its row receives 3600 s left.
                if (time < items[i].time*60*60)//hours
                {
                    length++;
                    GameObject go;
                    if (IsItemExist(i))
                    {
                        // An existing row is only refreshed, so its NGUIClick.obj still holds the
                        // LtoInfo set at creation.
                        go = uiTable.transform.Find("shop_group_003_" + i).gameObject;
                    }
                    else
                    {
                        go = Instantiate(specialGo) as GameObject;
                        go.name = "shop_group_003_" + i;
                        // Position, scale and rotation are reset after parenting so that the row
                        // keeps its prefab size and UITable places it.
                        go.transform.parent = this.gameObject.transform;
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.identity;

                        NGUIClick nGUIClick = go.GetComponent<NGUIClick>();
                        nGUIClick.obj = items[i];

                        UIDragScrollView uiDragScrollView = go.GetComponent<UIDragScrollView>();
                        uiDragScrollView.scrollView = container.GetComponent<UIScrollView>();

                        SpecialButton specialButton = go.GetComponent<SpecialButton>();
                        specialButton.uiDragScrollView = uiDragScrollView;
                        specialButton.specialItems = this;
                    }

                    go.GetComponent<SpecialButton>().UpdateButton(items[i].time*60*60 - time);
                }
            }
        }
        AdaptTable();

        container.GetComponent<UIScrollView>().enabled = transform.childCount >= 4;
        MyDebuger.Debuger.Log(transform.childCount);
        StartCoroutine(RepositionDelayC());
    }

    IEnumerator RepositionDelayC()
    {
        // Waiting two frames lets new rows and pending Destroy calls settle before the table
        // repositions and soft clipping is applied.
        yield return null;
        yield return null;

        uiTable.repositionNow = true;
        container.clipping = UIDrawCall.Clipping.SoftClip;

    }

    public void RepositionNow()
    {
        AdaptTable();
        // Called by a row that has just detached itself. The view is reset and the table is
        // repositioned now, and the scroll toggle is re-evaluated two frames later.
        container.GetComponent<UIScrollView>().ResetPosition();
        uiTable.repositionNow = true;
        StartCoroutine(ResetPositionDelay());
    }
    
    IEnumerator ResetPositionDelay()
    {
        yield return null;
        yield return null;
        container.GetComponent<UIScrollView>().enabled = transform.childCount >= 4;
    }

    private void AdaptTable()
    {
        specialLine.SetActiveRecursively(transform.childCount > 2);
        specialTitle.SetActiveRecursively(transform.childCount > 2);
    }

    void OnEnable()
    {
    }

    public void ShowSpecialList()
    {
        if (transform.childCount < 4)
        {
            return;
        }
        // With 6 children, length is 4 and the spring target is y 295. Because of the clamp the
        // target stays between 45 and 420.
        int length = Mathf.Clamp(transform.childCount - 2, 2, 5);
        SpringPanel spring = container.GetComponent<SpringPanel>();
        spring.target.y = 45 + 125 * (length - 2);
        spring.enabled = true;
    }
}
