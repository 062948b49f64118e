/*
 * Shows one replaceable guard in the change list: a 3D preview of its default skin, its name and
 * description, and either change hints or an arena unlock condition. Refresh must run before
 * getPara, because getPara builds the labels and the model from the element, skin and lock state
 * that Refresh sets. A click on the item's root reports its numeric index through callBack. The
 * change button runs its checks and then switches the map into cultivate edit mode, and the
 * handbook sprite opens the handbook for this element and skin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 修整页面:可更换守卫 item
/// </summary>
public class CultivateChangeItem : ASelectItemBase {
    #region --- 属性
    private UISprite Sprite_bg;
    private UILabel Label_SkinName;
    private UILabel Label_SkinDes;
    private UILabel Label_oneLine;
    private UILabel Label_TwoLine;
    private UISprite Sprite_buy;
    private UILabel Label_Have;
    private UILabel Label_get;
    private GameObject ModelPos;

    // itembtn
    private GameObject btn_change;
    private UILabel Label_change;  // 更换按钮

    private UILabel ContitionLabel;

    private GameObject btn_handbook;

    private UITable Table_have;

    private UILabel label_btnTip;


    // 模型
    private GameObject gardModel;
    private GameObject Model;
    private Material material;
    private Shader shader;
    private Shader shader_gray;

    // data
    private int modelID;
    private List<TSkin> itemDataList;
    public int Itemidx;
    public TElement tEle;  // 守卫
    public TSkin tSkin;  // 默认皮肤
    public ElementDataInfo info;
    public UnitsData unitData;
    public bool isOpen;

    private bool isLock;
    /// <summary>
    /// Diamond cost checked in onChangeClick; getPara sets it back to 0 on every call.
    /// </summary>
    private int NeedMoney;
    /// <summary>
    /// Invoked with this item when its root is clicked; CultivateChangeView uses it to move the
    /// group's selection.
    /// </summary>
    public Action<CultivateChangeItem> callBack;
    public CultivateChangeItem () {
    }
    #endregion

    #region --- 初始化
    public override void setObj ( GameObject obj ) {
        base.setObj(obj);
        Label_SkinName = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_SkinDes = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");
        Label_oneLine = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLine");
        Label_TwoLine = UIUtility.GetComponent<UILabel>(Trans, "Label_TwoLine");
        Label_Have = UIUtility.GetComponent<UILabel>(Trans, "Label_Have");
        Label_change = UIUtility.GetComponent<UILabel>(Trans, "Label_change");
        ContitionLabel = UIUtility.GetComponent<UILabel>(Trans, "ContitionLabel");
        btn_handbook = UIUtility.Control("sprite_handbook",m_gameobj);  // 图鉴按钮
        ModelPos = UIUtility.Control("ModelPos", m_gameobj);
        btn_change= UIUtility.Control("btn_change",m_gameobj);  //  更换按钮
        Table_have = UIUtility.GetComponent<UITable>(Trans, "Table_have");
        label_btnTip = UIUtility.GetComponent<UILabel>(btn_change.transform, "Label_change");

        // Both shaders are looked up once; getPara and CloseUI swap the preview material between
        // them so that locked elements appear grey.
        shader = Shader.Find("Unlit/Texture");
        shader_gray = Shader.Find("Unlit/Texture_Gray");
    }

    public override void AddEventListener () {
        base.AddEventListener();
        UIUtility.BindClickEvent(m_gameobj, OnClick);
        UIUtility.BindClickEvent(btn_change, OnClick);
        UIUtility.BindClickEvent(btn_handbook, OnClick);
    }

    public override void RemoveEventListener () {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
        UIUtility.RemoveClickEvent(btn_change);
        UIUtility.RemoveClickEvent(btn_handbook);
    }

    public override void getPara ( object args ) {
        base.getPara(args);
        Hashtable ht = args as Hashtable;
        info = ht["DataInfo"] as ElementDataInfo;
        unitData = ht["UnitsData"] as UnitsData;
        // Element ID 99 shows a fixed text key instead of its element name.
        UIUtility.Safe_NGUI(ref Label_SkinName, tEle.ID == 99 ? StrUtil.GetText("石头人") : StrUtil.GetText(tEle.elementName));
        UIUtility.Safe_NGUI(ref Label_SkinDes, StrUtil.GetText(tSkin.desc));

        string styleTxt = StrUtil.GetText("保存布局后完成更换");
        UIUtility.Safe_NGUI(ref Label_oneLine, styleTxt);


        NeedMoney = 0;
        // isLock was set in Refresh. For example, MapLevel 3 with openArenaLv 5 is locked, and the
        // condition label is filled with 5.
        if (!isLock) {
            UIUtility.Safe_NGUI(ref Label_TwoLine, StrUtil.GetText("更换后等级不变"));
        } else {
            UIUtility.Safe_NGUI(ref ContitionLabel, StrUtil.GetText("{0}阶竞技场解锁", tEle.openArenaLv));
        }

        Label_oneLine.gameObject.SetActive(!isLock);
        Label_TwoLine.gameObject.SetActive(!isLock);
        if (!isLock) {
            Table_have.Reposition();
        }

        Table_have.gameObject.SetActive(false);
        ContitionLabel.gameObject.SetActive(isLock);

        // The model must exist before the shader swap below, because material is taken from the
        // instantiated preview.
        ShowItemModel();
        material.shader = isLock ? shader_gray : shader;
        RefreshLabel();
    }

    public override void Refresh<T> ( T data ) {
        base.Refresh(data);
        tEle = data as TElement;
        // The preview always uses the default skin for the element's actionType.
        tSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(tEle.actionType);
        // The element is locked while the player's MapLevel is below its required arena level; an
        // equal level counts as unlocked.
        isLock = Singleton<UserModel>.Instance.MapLevel < tEle.openArenaLv;
    }
    #endregion

    #region --- 模型 

    /// <summary>
    /// 模型展示
    /// </summary>
    private void ShowItemModel () {
        // 如果不相同 则更换模型
        if (modelID != tSkin.ID) {
            // Storing the skin ID lets later getPara calls with the same skin reuse the existing
            // preview instead of rebuilding it.
            modelID = tSkin.ID;
            DestroyModel();
        }

        if (gardModel == null) {

            // Instantiates the element under ModelPos; gardModel is the root that DestroyModel
            // removes, and Model is the part whose skinned mesh supplies the material.
            GameConst.Element.InstantElement(tSkin, ModelPos.transform, false, out gardModel, out Model);
            // Renderer.material gives this renderer its own material instance, so greying one
            // preview leaves the others unchanged.
            material = Model.transform.GetComponentInChildren<SkinnedMeshRenderer>().material;
        }

        if (Model != null) {
            Model.SetActive(true);
        }
    }
    #endregion

    #region --- 按钮事件
    private void onChangeClick ( GameObject obj ) {

        // The checks run in order: the vision-only rule, then the arena lock, then diamonds. The
        // first one that fails shows an alert, and nothing else changes.
        if (!CanChange()) {
            DebugManager.AlertMsg("只有幻像精灵才能进行守卫更换", true);
            return;
        }

        Debug.Log("*********替换 **********");

        if (isLock) {
            DebugManager.AlertMsg(StrUtil.GetText("需要{0}阶竞技场解锁", tEle.openArenaLv), true);
            return;
        }

        //是否够钱
        if (Singleton<UserModel>.Instance.UserInfo.diamond < NeedMoney) {
            DebugManager.AlertMsg("更换守卫所需钻石不足。", true);
            return;
        }

        // The chosen element is stored on CultivateModel for the edit mode entered below, and the
        // map is put into plain edit rather than level-up edit.
        Singleton<CultivateModel>.Instance.curTEle = tEle;
        Singleton<MapModel>.Instance.EditType = EditType.Edit;
        DataManager.instant.isLevelUpEdit = false;

        //让建筑类元素半透能放置，并且不绑定点击事件
        DataManager.instant.TransformMode(TransformModeType.ToCultivateEditMode);
    }

    /// <summary>
    /// 能否更换守卫(只允许幻像精灵进行更换)
    /// </summary>
    /// <returns></returns>
    private bool CanChange () {
        // A missing info or unitData does not block the change; only one that is present and is
        // not a vision element refuses it.
        if (info != null && !info.IsVision) {
            return false;
        }

        if (unitData != null && !unitData.IsVision) {
            return false;
        }

        return true;
    }
    #endregion

    #region 方法

    public override void InSelect () {
        base.InSelect();
        // While the item is selected, the change button is visible and the handbook collider is
        // off, so taps on that sprite do not open the handbook; NoSelect reverses both.
        btn_change.SetActive(true);
        btn_handbook.GetComponent<BoxCollider>().enabled = false;
    }

    public override void NoSelect () {
        base.NoSelect();
        btn_change.SetActive(false);
        btn_handbook.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// 布局Item的点击事件
    /// </summary>
    /// <param name="obj"></param>
    public override void OnClick ( GameObject obj ) {
        base.OnClick(obj);
        if (obj.Equals(m_gameobj)) {
            // The root object's name must parse as an integer; it becomes the index the view
            // selects.
            Itemidx = int.Parse(m_gameobj.name);
            if (callBack != null) {
                callBack(this);
            }
        } else if (obj.Equals(btn_change)) {
            onChangeClick(obj);
        } else if (obj.Equals(btn_handbook)) {
            showHandBook();
        }
    }

    private void showHandBook () {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView);
        HandbookView.Instance.RefreshPanel(tEle, tSkin);
        HandbookView.Instance.OpenFromUI(true);
    }

    /// <summary>
    /// Does nothing when no preview exists; clearing gardModel makes the next ShowItemModel build a
    /// new one.
    /// </summary>
    public void DestroyModel () {
        if (gardModel != null) {
            GameObject.Destroy(gardModel);
            // The preview's own material copy goes with it.
            GameObject.Destroy(material);
            gardModel = null;
        }
    }

    public override void CloseUI () {
        base.CloseUI();
        // Puts the normal shader back on the preview material whatever the lock state.
        material.shader = shader;
    }

    public override void RefreshLabel () {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_btnTip, StrUtil.GetText("更换并布局"));
    }
    #endregion
}
