/*
 * Panel listing the guard elements that can replace a given element, each shown by a
 * CultivateChangeItem in a selectable table group. RefreshContent fills the group and hooks each
 * item's callBack, so that clicking an item sets the group's selected index. It then passes the
 * element info and unit data to the items in a hashtable. The scroll view is placed once from the
 * screen size and only reset after that. The close button or the mask closes the panel, and
 * disabling it clears the selection and closes the group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 修整-守卫 更换
/// </summary>
public class CultivateChangeView : APanelBase {
    #region --- 属性
    private GameObject Button_Close;
    private GameObject Mask;
    // 材料
    private UISelectTableGroup<CultivateChangeItem> itemGroup;

    private UIScrollView scrollView;
    private UITable Table;

    private UILabel label_title;

    // data
    private List<TElement> itemDataList;
    private long olnyID;

    /// <summary>
    /// Public flag; once it is true, OnResetPositon only resets the scroll view instead of placing
    /// it.
    /// </summary>
    public bool isreset=false;

    public CultivateChangeView () {
        isFilm = true;
    }

    public static CultivateChangeView Instance {
        get {
            return Singleton<CultivateChangeView>.Instance;
        }
    }
    #endregion

    #region --- 初始化 
    public override void Init () {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Mask = UIUtility.Control("Mask", m_gameobj);
        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
        Table = UIUtility.GetComponent<UITable>(Trans, "BigTable");

        itemGroup = new UISelectTableGroup<CultivateChangeItem>();
        itemGroup.setObj(UIUtility.Control("BigTable", m_gameobj), SortUtility.SortByNameUp);

        label_title = UIUtility.GetComponent<UILabel>(Trans, "Label");
    }

    public override void AddEventListener () {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(Mask, OnClick);
        itemGroup.AddEventListener();
    }

    public override void RemoveEventListener () {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        UIUtility.RemoveClickEvent(Mask);
        itemGroup.RemoveEventListener();
    }

    public void RefreshContent ( ElementDataInfo info, UnitsData unitData ) {
        // The candidates come from CultivateModel, based on the current element's table row.
        itemDataList = Singleton<CultivateModel>.Instance.getAllGuardReMoveUse(info.Table);
        itemGroup.DefaultRefresh(itemDataList, (item, value) => {
            item.callBack = ItemOnClick;
        });

        // The keys must match those read in CultivateChangeItem.getPara. The items need their
        // element before this point, because getPara reads tEle.
        Hashtable ht = new Hashtable();
        ht["DataInfo"] = info;
        ht["UnitsData"] = unitData;
        itemGroup.sendPara(ht);
        OnResetPositon();
        RefreshLabel();
    }

    public void OnResetPositon () {
        if (!isreset) {
            // Converts the screen width to UI units. At 1920x1080 with activeHeight 720 the width
            // is 1280, so the view sits at x -640, y 270.
            int width = Mathf.CeilToInt(Screen.width * (Trans.GetComponentInParent<UIRoot>().activeHeight / (float)Screen.height));
            scrollView.transform.localPosition = new Vector3(-width / 2f, 270, 0);
            isreset = true;
        } else {
            scrollView.ResetPosition();
        }
    }

    // 布局item点击事件
    public void ItemOnClick(CultivateChangeItem item){
        // Itemidx comes from the clicked item's numeric object name.
        itemGroup.SelectItemIndex = item.Itemidx;
    }
    private void setItemSelect(int id) {
    }
    #endregion

    #region --- 按钮事件
    public override void OnClick ( GameObject obj ) {
        base.OnClick(obj);

        if (obj.Equals(Button_Close) || obj.Equals(Mask)) {
            CloseUI();
        }
    }
    #endregion

    #region --- 方法
    public override void OnDisable () {
        base.OnDisable();
        // Each time the panel is disabled, the selection is cleared first and then the group is
        // closed.
        itemGroup.setSelectItem(null);
        itemGroup.CloseUI();
    }

    public override void RefreshLabel () {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_title, StrUtil.GetText("更换守卫"));
        itemGroup.RefreshLabel();
    }
    #endregion
}
