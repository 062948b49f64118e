/*
 * Shows a TTreasure gift pack and buys it through LoginServerTest.Pay. RefreshContent(linkGo) must
 * run before a buy click, because OnClick reads the pack it stores. Pay's callback plays
 * NewHomeView's diamond effect.
 */
using UnityEngine;

/// <summary>The gift shop: the gift pack a skin links to, bought through the store.</summary>
public class ShopGiftsView : APanelBase
{
    private UILabel Label_Name;
    private UILabel Label_Des;
    private UILabel Label_Price;
    private GameObject Button_Buy;
    private GameObject Button_Close;
    private TTreasure pack;

    public ShopGiftsView()
    {
        isFilm = true;
    }

    public static ShopGiftsView Instance
    {
        get { return Singleton<ShopGiftsView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Label_Name = GetComponent<UILabel>("Label_Name");
        Label_Des = GetComponent<UILabel>("Label_Des");
        Label_Price = GetComponent<UILabel>("Label_Price");
        Button_Buy = UIUtility.BindClickEvent(Trans, "Button_Buy", OnClick);
        Button_Close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
    }

    /// <summary>Shows the pack of TTreasure id linkGo.</summary>
    public void RefreshContent(int linkGo)
    {
        pack = Singleton<TTreasureManager>.Instance.GetItem(linkGo, true);
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText(pack.name));
        UIUtility.Safe_NGUI(ref Label_Des, StrUtil.GetText(pack.desc));
        // buyTypePar is shown as the price, and its string form is also sent to Pay.
        UIUtility.Safe_NGUI(ref Label_Price, pack.buyTypePar);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(Button_Buy))
            LoginServerTest.Instance.Pay(1, pack.buyTypePar.ToString(), pack.rechargeHints, pack.ID.ToString(), GameManager.instance.IsIOS ? pack.iospay : pack.googlepay, NewHomeView.Instance.ShowDiamondEffect);
        else if (obj.Equals(Button_Close) || obj.Equals(alx))
            CloseUI();
    }
}
