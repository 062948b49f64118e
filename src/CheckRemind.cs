/*
 * Shows one message another player left: Set finds the expression entry with the given id, shows
 * the sender's name in a highlighted colour, loads that entry's picture from Resources and shows
 * its description. Any click bound in Init closes the panel.
 */
using UnityEngine;
using System;

//查看留言
public class CheckRemind : APanelBase
{
    public UILabel Msg;     //谁对你说的话
    public UITexture tex;    //什么表情
    public GameObject Btn_Close;  //关闭
    public UILabel Desc;
    //label
    private UILabel lb_title;

    public CheckRemind()
    {
        isFilm = true;
    }

    public static CheckRemind Instance { get { return Singleton<CheckRemind>.Instance; } }

    public override void Init()
    {
        base.Init();
        Msg = this.GetComponent<UILabel>("Msg");
        tex = this.GetComponent<UITexture>("Express");
        Desc = this.GetComponent<UILabel>("isGive");
        // The close button's click is routed to OnClick, which closes the panel.
        UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);

        lb_title  = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");

    }

    public override void Refresh()
    {
        base.Refresh();

        UIUtility.Safe_NGUI(ref lb_title, StrUtil.GetText("查看留言"));
    }

    public void Set(string name,int id)
    {
        TExpression[] texs = Singleton<TExpressionManager>.Instance.GetAllItem();
        TExpression express = null;
        // Scans every entry instead of stopping at the first match, so if two entries share an id
        // the last one in the array wins.
        Array.ForEach(texs, x =>
        {
            if (x.id == id)
                express = x;
        });
        // The "[FFFF53]...[-]" pair is NGUI colour markup and wraps only the name.
        Msg.text = StrUtil.GetText("{0}对您说:", "[FFFF53]" + name + "[-]");

        tex.mainTexture = Resources.Load<Texture>("Texture/" + express.picturePreset);

        Desc.text = StrUtil.GetText(express.desc);
    }

    #region UIButton Event


    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        CloseUI();
    }

    #endregion
}
