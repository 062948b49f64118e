/*
 * Page where the player copies a group code and redeems a gift code. setObj finds the buttons,
 * labels, input and background, and routes both button clicks to OnClick. RefreshContent loads the
 * background texture, reads constant 149 into hor and shows its value. Copying uses that stored
 * value, so RefreshContent must run before the copy button is used.
 */
using System;
using UnityEngine;

public class GroupGiftPage : AItemBase
{

    GameObject btn_get;
    GameObject btn_copy;

    UILabel lb_get;
    UILabel lb_copy;

    UILabel lb_tips;

    UILabel label_QQ;

    UIInput YourCode;

    UITexture texture;

    TCommonConstantHoriz hor;

    string tips = "入群后查看群公告获取兑换码，将激活码填至兑换栏中\n兑换，即可获得丰厚奖励（每个账号仅能获得一次奖励）";

    public GroupGiftPage()
    {



    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        btn_get = UIUtility.Control("btn_get", m_gameobj);
        btn_copy = UIUtility.Control("btn_copy", m_gameobj);

        lb_get = UIUtility.GetComponent<UILabel>(btn_get.transform, "Label_get");
        lb_copy = UIUtility.GetComponent<UILabel>(btn_copy.transform, "Label_copy");
        lb_tips = UIUtility.GetComponent<UILabel>(Trans, "Label_tips");

        label_QQ = UIUtility.GetComponent<UILabel>(Trans, "Label_qq");

        YourCode = UIUtility.GetComponent<UIInput>(Trans, "Input_Self");

        texture = UIUtility.GetComponent<UITexture>(Trans, "bg");

        // Limits the input label to a single line.
        YourCode.label.maxLineCount = 1;

        UIUtility.BindClickEvent(btn_get, OnClick, true);
        UIUtility.BindClickEvent(btn_copy, OnClick, true);

    }
    public void RefreshContent(Action callBack = null)
    {
        TextrueLoadMgr.GetInstance().GetTextureByName("active_groupgift_bg.jpg", (tex) =>
            {
                texture.mainTexture = tex;
            });

        // Kept in a field because GetGourpCode copies this same value later.
        hor = Singleton<TCommonConstantHorizManager>.Instance.GetItem(149);

        UIUtility.Safe_NGUI(ref label_QQ, hor.value);

        RefreshLabel();

        if (callBack != null)
        {
            callBack();
            callBack = null;
        }


    }

    void GetGourpCode()
    {
        WXSdkAndroidConnector.CopyToClipboard(hor.value);
        DebugManager.AlertMsg("复制成功", true);

    }
    void GetReward()
    {

        // An empty input only shows an alert and sends no request.
        if (string.IsNullOrEmpty(YourCode.value))
        {
            DebugManager.AlertMsg("请输入兑换码", true);
            return;
        }
        // The first callback clears the input field; the code text is sent as typed, with no
        // trimming.
        NetMsgControl.Instance.RequestCDKCard(YourCode.value, () =>
        {
            YourCode.value = string.Empty;
        }, null, true);


    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_get, StrUtil.GetText("兑换"));
        UIUtility.Safe_NGUI(ref lb_copy, StrUtil.GetText("复制"));

        UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText(tips));

        YourCode.defaultText = StrUtil.GetText("请输入礼品兑换码");

    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // CanClick gates both buttons; when it refuses, the click is dropped.
        if (!CanClick())
        {
            return;
        }
        // Clicks from any other object do nothing here beyond the base handling.
        if (obj.Equals(btn_copy))
        {
            GetGourpCode();

        }
        else if (obj.Equals(btn_get))
        {
            //领取奖励

            GetReward();
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        // Clears a typed code so the field starts empty next time.
        YourCode.value = string.Empty;
    }
}
