/*
 * Shows a share popup driven by ShareModel. Refresh picks the background from activeID and draws
 * value as two digit sprites. It shows the Get button and tip only when State is above 0, and
 * switches between the share and done labels on that State. After opening, a State above 0 loads
 * the user's head image. Otherwise the screen area between the leftdown and rightup widgets is
 * captured, and only then are the Get button and tip shown. Clicking Get while State is 0 passes
 * the path ScreenCapture reports to WXSdkAndroidConnector.WXShareImg; any other State shows an
 * alert instead.
 */
using UnityEngine;

public class ActiveShareView : APanelBase
{

    public UITexture active_Share;
    private UISprite num1;
    private UISprite num2;
    private GameObject sprite_Share;
    private GameObject sprite_done;
    private GameObject Button_Close;
    private GameObject Button_Get;
    private UIWidget widget;
    private UIWidget leftdown;
    private UIWidget rightup;
    private UILabel Label_Tip;
    private GameObject Tip;
    private Material IconMat;
    private UILabel lb_get;
    private UILabel lb_done;

    public ActiveShareView()
    {
        isFilm = true;
    }

    public static ActiveShareView Instance
    {
        get
        {
            return Singleton<ActiveShareView>.Instance;
        }
    }

    public override void Init()
    {
        base.Init();
        active_Share = GetComponent<UITexture>("active_Share");
        widget = GetComponent<UIWidget>("active_Share");
        num1 = GetComponent<UISprite>("sprite_num1");
        num2 = GetComponent<UISprite>("sprite_num2");
        Button_Get = Control("Button_Get");
        sprite_Share = Control("sprite_get");
        sprite_done = Control("sprite_isdone");
        Button_Close = Control("Button_Close");
        Tip = Control("Tip");
        leftdown = GetComponent<UIWidget>("leftdown");
        rightup = GetComponent<UIWidget>("rightup");
        IconMat = GetComponent<MeshRenderer>("headIcon").material;
        Label_Tip = GetComponent<UILabel>("Label_Tip");
        lb_get = sprite_Share.GetComponent<UILabel>();
        lb_done = sprite_done.GetComponent<UILabel>();
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Get, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Get);
        UIUtility.RemoveClickEvent(Button_Close);
    }

    public override void Refresh()
    {
        base.Refresh();
        Button_Get.SetActive(Singleton<ShareModel>.Instance.State > 0);
        Tip.SetActive(Singleton<ShareModel>.Instance.State > 0);
        SetTextureById(Singleton<ShareModel>.Instance.activeID);
        // Only two digits are drawn: value 37 gives evaluate_bg_3 and evaluate_bg_7, while 123
        // gives evaluate_bg_12 and evaluate_bg_3.
        UIUtility.Safe_NGUI(ref num1, getNumIcon(Singleton<ShareModel>.Instance.value / 10));
        UIUtility.Safe_NGUI(ref num2, getNumIcon(Singleton<ShareModel>.Instance .value % 10));
        sprite_Share.SetActive(Singleton<ShareModel>.Instance.State == 0);
        sprite_done.SetActive(Singleton<ShareModel>.Instance.State > 0);
        setLabelInfo();
        UIUtility.Safe_NGUI(ref lb_get, StrUtil.GetText("分享领皮肤"));
        UIUtility.Safe_NGUI(ref lb_done, StrUtil.GetText("分享"));
    }

    /// <summary>
    /// The reward string is split on '_' and its second field is read as a skin id; for example
    /// "a_1005" looks up skin 1005. It returns early with fewer than two fields or an unknown skin,
    /// and int.Parse throws on a non-numeric field.
    /// </summary>
    void setLabelInfo()
    {
        var item = Singleton<TEvaluationSharingManager>.Instance.GetItem(Singleton<ShareModel>.Instance.activeID);
        var info = item.reward.Split('_');
        if (info.Length <= 1)
            return;
        var skin = Singleton<TSkinManager>.Instance.GetItem(int.Parse(info[1]));
        if (skin == null)
            return;
        var msg = string.Format("分享即可获得{0}皮肤", skin.elementName);
        UIUtility.Safe_NGUI(ref Label_Tip, msg);
    }

    /// <summary>
    /// With State 0 the Get button stays hidden until the capture callback runs, so sharing cannot
    /// start before there is an image.
    /// </summary>
    public override void OnOpenOverEvent()
    {
        if (Singleton<ShareModel>.Instance.State > 0)
        {
            LoadHead();
        }
        else ScreenCapture.Inst.GetTexTure(GetRect(), delegate
        {
            Button_Get.SetActive(true);
            Tip.SetActive(true);
        });
    }
    
    /// <summary>
    /// Switches the head material to the Unlit/Texture shader, then sets the downloaded image as
    /// _MainTex and runs call once.
    /// </summary>
    public void LoadHead(System.Action call = null)
    { 
        IconMat.shader = Shader.Find("Unlit/Texture");
        DataManager.instant.DownLoadHead(Singleton<UserModel>.Instance.Image, (Texture x) => { IconMat.SetTexture("_MainTex", x); if (call != null) { call(); call = null; } })
;    }

    /// <summary>
    /// Builds a screen-space rectangle from the two corner widgets. Example: leftdown at (100, 50)
    /// and rightup at (500, 350) give Rect(100, 50, 400, 300). The width or height is negative if
    /// the corners are placed the other way round.
    /// </summary>
    public Rect GetRect()
    {
        Vector3 tempLeftDownPos = UICamera.currentCamera.WorldToScreenPoint(leftdown.transform.position);
        Vector3 tempRightUpPos = UICamera.currentCamera.WorldToScreenPoint(rightup.transform.position);
        Rect rect = new Rect(tempLeftDownPos.x, tempLeftDownPos.y,
                             tempRightUpPos.x - tempLeftDownPos.x,
                             tempRightUpPos.y - tempLeftDownPos.y);
        return rect;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Button_Get))
        {
            if (Singleton<ShareModel>.Instance.State == 0)
            {
                string pathString = ScreenCapture.Inst.getTexturePath();
                WXSdkAndroidConnector.instance.WXShareImg(pathString, 1);
            }
            else DebugManager.AlertMsg("已完该分享", true);
        }
        else if (obj.Equals(Button_Close))
            CloseUI();
    }

    /// <summary>
    /// 根据Texture ID 来修改图片的显示
    /// </summary>
    /// <param name="id"></param>
    public void SetTextureById(int id)
    {
        // The id is appended directly, so id 2 loads "Texture/evaluate_share_bg2"; a missing
        // resource leaves the texture null.
        string pathString = "Texture/evaluate_share_bg" + id;

        Texture tex = Resources.Load(pathString) as Texture;
        active_Share.mainTexture = tex;
    }

   /// <summary>
   /// Sprite name for one digit, used for both the tens and units sprites.
   /// </summary>
   public string getNumIcon(int num)
    {
        return "evaluate_bg_" + num;
    }
}
